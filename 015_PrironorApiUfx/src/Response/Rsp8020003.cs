/*
 * Holds the detail record of one trade unit, filled in Parser from named fields of an IT2UnPacker:
 * client and identity data, contact details, risk level, rights strings, fare kinds, status and
 * dates. Each value is copied one to one without checks. Parser reads no error fields, so ErrorNo,
 * ErrorInfo and RequestID keep their defaults unless they are set outside it.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8020003 : IApiRsp
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 分支合并号
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName { get; set; }

        /// <summary>
        /// 资产属性
        /// </summary>
        public char AssetProp { get; set; }

        /// <summary>
        /// 证件类别
        /// </summary>
        public char IdKind { get; set; }

        /// <summary>
        /// 证件号码
        /// </summary>
        public string IdNo { get; set; }

        /// <summary>
        /// 联系电话
        /// </summary>
        public string Telephone { get; set; }

        /// <summary>
        /// 联系地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 密码更新日期
        /// </summary>
        public int PasswordUpdate { get; set; }

        /// <summary>
        /// 风险等级
        /// </summary>
        public int PtriskLevel { get; set; }

        /// <summary>
        /// 交易单元权限
        /// </summary>
        public string UnitRights { get; set; }

        /// <summary>
        /// 交易类业务权限
        /// </summary>
        public string PtbusinRights { get; set; }

        /// <summary>
        /// 费用类型
        /// </summary>
        public string FareKindStr { get; set; }

        /// <summary>
        /// 交易单元状态
        /// </summary>
        public char PtunitStatus { get; set; }

        /// <summary>
        /// 开户日期
        /// </summary>
        public int OpenDate { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// Each line reads one wire field by name with the getter that matches the property type.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            TradeUnit = unPacker.GetStr("trade_unit");
            BranchNo = unPacker.GetInt("branch_no");
            ClientName = unPacker.GetStr("client_name");
            AssetProp = unPacker.GetChar("asset_prop");
            // IdKind is a one-character code read with GetChar, while IdNo holds the full string.
            IdKind = unPacker.GetChar("id_kind");
            IdNo = unPacker.GetStr("id_no");
            Telephone = unPacker.GetStr("telephone");
            Address = unPacker.GetStr("address");
            // PasswordUpdate and PtriskLevel arrive as ints and are kept without conversion.
            PasswordUpdate = unPacker.GetInt("password_update");
            PtriskLevel = unPacker.GetInt("ptrisk_level");
            // UnitRights, PtbusinRights and FareKindStr are stored as raw strings. Nothing here
            // splits or decodes them.
            UnitRights = unPacker.GetStr("unit_rights");
            PtbusinRights = unPacker.GetStr("ptbusin_rights");
            FareKindStr = unPacker.GetStr("fare_kind_str");
            // PtunitStatus is read from the same "ptunit_status" key that Rsp8020002 uses.
            PtunitStatus = unPacker.GetChar("ptunit_status");
            OpenDate = unPacker.GetInt("open_date");
            Remark = unPacker.GetStr("remark");
        }
    }
}
