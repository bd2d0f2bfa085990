namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 系统类型,定义成与MTAPI操作类型一致
    /// </summary>
    public enum SystemType
    {
        /// <summary>
        /// SysUnknow is 0 but SysPbox is the character '0', which is 48, so they differ; all other
        /// members are char codes.
        /// </summary>
        SysUnknow = 0,
        SysPbox = '0',
        SysSpeedSopt = '1',
        SysUfxFutu = '2',
        SysUfxSecu = '3',
        SysSpeedFutu = '4',
        SysVelmeNia = '5',
        SysCtpFutu = '6',
        SysKCBPOpt = '7',
        SysUfxOpt = '8',
        SysUFT4Opt = '9',
        SysGatewayFutu = 'A',
        SysGatewayOpt = 'B',
        SysGatewaySecu = 'C',
        SysCtp2miniFutu = 'D',
        SysUFT4Futu = 'E',
        SysSpeedSecu = 'F',
        SysNSQFutu = 'G',
        SysNSQOpt = 'H',
        SysNSQSecu = 'I',
        SysKSG = 'J',
        SysRohon = 'R',
        SysJees = 'K',
    }
}
