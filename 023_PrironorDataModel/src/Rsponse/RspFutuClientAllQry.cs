///期货客户基本信息查询 的摘要说明
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 期货客户基本信息查询 的摘要说明
    /// </summary>
    public class RspFutuClientAllQry
    {

        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 分支机构代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName { get; set; }
        /// <summary>
        /// 客户状态
        /// </summary>
        public char ClientStatus { get; set; }
        /// <summary>
        /// 是否基民交易账号
        /// </summary>
        public string FundCard { get; set; }
        /// <summary>
        /// 证件类型
        /// </summary>
        public char IdKind { get; set; }
        /// <summary>
        /// 证件号码
        /// </summary>
        public string IdNo { get; set; }
        /// <summary>
        /// 联系地址
        /// </summary>
        public string IdAddress { get; set; }
        /// <summary>
        /// 手机
        /// </summary>
        public string Mobiletelephone { get; set; }
        /// <summary>
        /// 传真号码
        /// </summary>
        public string Fax { get; set; }
        /// <summary>
        /// 邮编
        /// </summary>
        public string Zipcode { get; set; }
        /// <summary>
        /// email地址
        /// </summary>
        public string EMail { get; set; }
        /// <summary>
        /// 开户日期
        /// </summary>
        public int OpenDate { get; set; }
        /// <summary>
        /// 国籍
        /// </summary>
        public string Nationality { get; set; }
        /// <summary>
        /// 通信地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 邮寄人姓名
        /// </summary>
        public string MailName { get; set; }
        /// <summary>
        /// 客户风险级别
        /// </summary>
        public string RiskInfo { get; set; }
        /// <summary>
        /// 账户属性
        /// </summary>
        public string AccountData { get; set; }
        /// <summary>
        /// 客户性质
        /// </summary>
        public char OrganProp { get; set; }
        /// <summary>
        /// 机构名称
        /// </summary>
        public string OrganName { get; set; }
        /// <summary>
        /// 客户类型
        /// </summary>
        public int ClientGroup { get; set; }
        /// <summary>
        /// 类型名称
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// 客户全称
        /// </summary>
        public string FullName { get; set; }
        /// <summary>
        /// 客户风险级别名称
        /// </summary>
        public string RiskName { get; set; }
        /// <summary>
        /// 账户属性名称
        /// </summary>
        public string AccountDataName { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string Phonecode { get; set; }
        /// <summary>
        /// 客户代码
        /// </summary>
        public string ClientId { get; set; }
        /// <summary>
        /// 期货账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 客户权限
        /// </summary>
        public string ClientRights { get; set; }
        /// <summary>
        /// 境外客户标志
        /// </summary>
        public char ForeignFlag { get; set; }
        /// <summary>
        /// 期货机构用户组别
        /// </summary>
        public int CorpClientGroup { get; set; }
        /// <summary>
        /// 客户风险级别
        /// </summary>
        public int CorpRiskLevel { get; set; }
        /// <summary>
        /// 期货机构用户最近评估交易日期
        /// </summary>
        public int CorpBeginDate { get; set; }
        /// <summary>
        /// 机构评估到期日期
        /// </summary>
        public int CorpEndDate { get; set; }
        /// <summary>
        /// Aml风险等级
        /// </summary>
        public int AmlRiskLevel { get; set; }
        /// <summary>
        /// 问卷评分
        /// </summary>
        public int PaperScore { get; set; }
        /// <summary>
        ///客户性别
        /// </summary>
        public char ClientGender { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>
        public string EnEntrustWay { get; set; }
        /// <summary>
        ///投资取向
        /// </summary>
        public string InvestAdvice { get; set; }

        /// <summary>
        ///客户身份证件生效日期
        /// </summary>
        public int IdBegindate { get; set; }

        /// <summary>
        ///客户身份证件失效日期
        /// </summary>
        public int IdEnddate { get; set; }
        /// <summary>
        ///是否收益方
        /// </summary>
        public char ProfitFlag { get; set; }

        /// <summary>
        ///联系人类型
        /// </summary>
        public string EnContactType { get; set; }
        /// <summary>
        ///实际控制人
        /// </summary>
        public string ControlPerson { get; set; }
        /// <summary>
        ///紧急联系人姓名
        /// </summary>
        public string SecRelationName { get; set; }
        /// <summary>
        ///紧急联系人电话
        /// </summary>
        public string SecRelationPhone { get; set; }
        /// <summary>
        ///社会关系
        /// </summary>
        public char SocialralType { get; set; }
        /// <summary>
        ///法人联系人姓名
        /// </summary>
        public string ContactName { get; set; }
        /// <summary>
        ///法人联系人移动电话
        /// </summary>
        public string MobileTel { get; set; }
        /// <summary>
        ///法人联系人证件类型
        /// </summary>
        public char RelationIdKind { get; set; }
        /// <summary>
        ///法人联系人证件号码
        /// </summary>
        public string RelationIdNo { get; set; }
        /// <summary>
        ///法人联系人联系电话
        /// </summary>
        public string ContactTel { get; set; }
        /// <summary>
        ///法定代表人证件类型
        /// </summary>
        public char InstreprIdKind { get; set; }
        /// <summary>
        ///法定代表人证件号码
        /// </summary>
        public string InstreprIdNo { get; set; }
        /// <summary>
        ///法定代表人联系电话
        /// </summary>
        public string InstreprTel { get; set; }
        /// <summary>
        ///法人代表
        /// </summary>
        public string InstreprName { get; set; }
        /// <summary>
        ///学历
        /// </summary>
        public char DegreeCode { get; set; }
        /// <summary>
        ///城市代码
        /// </summary>
        public string CityNo { get; set; }
        /// <summary>
        ///证件所在国家或地区
        /// </summary>
        public string NationId { get; set; }
        /// <summary>
        ///职业代码
        /// </summary>
        public string ProfessionCode { get; set; }
        /// <summary>
        ///营业执照编码
        /// </summary>
        public string BusinessLicence { get; set; }
        /// <summary>
        ///从事范围
        /// </summary>
        public string IndustryRange { get; set; }
        /// <summary>
        ///所从事的主要行业
        /// </summary>
        public string IndustryType { get; set; }
        /// <summary>
        ///风险承受意愿等级
        /// </summary>
        public char CorpRiskType { get; set; }
        /// <summary>
        ///机构账户类型
        /// </summary>
        public char CorpRiskComfirm { get; set; }
        /// <summary>
        ///公司名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        ///住宅电话
        /// </summary>
        public string RelationTel { get; set; }
        /// <summary>
        ///单位电话
        /// </summary>
        public string OfficeTel { get; set; }
        /// <summary>
        ///MSN帐号
        /// </summary>
        public string MsnId { get; set; }
        /// <summary>
        ///单位邮政编码
        /// </summary>
        public string Officezip { get; set; }
        /// <summary>
        /// 受益人
        /// </summary>
        public string BenefitPerson { get; set; }
    }
}
