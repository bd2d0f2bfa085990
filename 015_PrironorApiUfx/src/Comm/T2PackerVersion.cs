/*
 * Maps packer version codes, both the plain values 1 to 3 and the combined format codes described
 * below, to one of the three pack format numbers.
 */
namespace Prironor.Api.Ufx.Comm
{
    /*
     * 版本号的格式为:
     * 0x0y(1-3)1z(0-f)
     * 其中y表示打包格式1,2,3, z表示不同类型的capack/opacket等的组合
     * 如:
     * 0x0110:pv1+capack+unpacket
     * 0x0111:pv1+capack+opacket
     * 0x0112:pv1+copack+unpacket
     * 0x0113:pv1+copack+opacket
     * 0x0120:pv2+capack+unpacket
     * 0x0130:pv3+opacket+unpacket
     */
    public class T2PackerVersion
    {
        /**普通打包格式1.*/
        public const int PACK_VERSION1 = 0x01;
        /**新的打包格式2,不支持数组.*/
        public const int PACK_VERSION2 = 0x02;
        /**新的打包格式3,支持数组版本2.*/
        public const int PACK_VERSION3 = 0x03;

        /// <summary>
        /// Examples: 2 returns 2; 0x20 and 0x35 return 1; 0x25 returns 2; 0x41 returns 3. Anything
        /// outside these ranges, such as 0x40 or 0x0110, is returned unchanged.
        /// </summary>
        internal static int ParseVersion(int version)
        {
            int packedVersion = version;

            //老调用方式的可用版本值
            if (packedVersion >= PACK_VERSION1 && packedVersion <= PACK_VERSION3)
            {
                return packedVersion;
            }

            //0x00(打包格式)(类型)(类型):不支持查询句柄的调用
            if (version == 0x20 || (version >= 0x30 && version <= 0x3f))
            {
                packedVersion = PACK_VERSION1;
            }
            else
            {
                if (version >= 0x21 && version <= 0x2f)
                {
                    packedVersion = PACK_VERSION2;
                }
                else if (version >= 0x41 && version <= 0x4f)
                {
                    packedVersion = PACK_VERSION3;
                }
            }

            return packedVersion;
        }
    }
}
