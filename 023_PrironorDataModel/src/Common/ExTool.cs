/*
 * Maps each SystemType value to the BusiType it is traded under, as an extension method over a
 * single switch in which several system values fall through to one shared business type.
 * SystemType values with no case, including members added later, get BusiType.BusiUnknow.
 */
namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 常用的工具扩展
    /// </summary>
    public static class ExTool
    {
        /// <summary>
        /// 系统类型 转 业务类型
        /// </summary>
        public static BusiType SystemType2BusiType( this SystemType systemType )
        {
            // Cases are grouped by result, so a new futures, option or securities system must be
            // added to the matching group, or it lands in the default arm.
            switch (systemType)
            {
                case SystemType.SysPbox:
                    return BusiType.BusiPBox;
                case SystemType.SysUfxFutu:
                case SystemType.SysSpeedFutu:
                case SystemType.SysCtpFutu:
                case SystemType.SysGatewayFutu:
                case SystemType.SysCtp2miniFutu:
                case SystemType.SysUFT4Futu:
                case SystemType.SysNSQFutu:
                case SystemType.SysJees:
                case SystemType.SysRohon:
                    return BusiType.BusiFutu;
                case SystemType.SysSpeedSopt:
                case SystemType.SysKCBPOpt:
                case SystemType.SysUfxOpt:
                case SystemType.SysUFT4Opt:
                case SystemType.SysGatewayOpt:
                case SystemType.SysNSQOpt:
                    return BusiType.BusiSopt;
                case SystemType.SysUfxSecu:
                case SystemType.SysGatewaySecu:
                case SystemType.SysSpeedSecu:
                case SystemType.SysNSQSecu:
                    return BusiType.BusiSecu;
                case SystemType.SysVelmeNia:
                    return BusiType.BusiVelmeNia;
                case SystemType.SysKSG:
                    return BusiType.BusiGold;
                // No exception is thrown for an unlisted value, so callers have to check for
                // BusiUnknow themselves.
                default:
                    return BusiType.BusiUnknow;
            }
        }
    }
}
