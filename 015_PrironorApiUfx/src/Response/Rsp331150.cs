/*
 * Holds a wide client-profile reply, copied field by field from a T2 unpacker into flat
 * properties. Parser reads the shared error pair and then about seventy named fields in one pass,
 * in an order unrelated to the order the properties are declared in. FullName is declared first,
 * but it is read about two thirds of the way down. Each type uses its usual fallback: an empty
 * string for text, 0 for ints and a space for single-char codes. Nothing is validated or converted
 * beyond the unpacker call, so dates stay as ints and coded values stay as raw chars or strings.
 */
namespace Prironor.Api.Ufx.Response
{
    using System.Runtime.CompilerServices;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    public class Rsp331150 : IApiRsp
    {
        public string ErrorInfo { get; set; }

        public int ErrorNo { get; set; }

        /// <summary>
        /// FullName is declared ahead of Parser, while the rest of the profile properties follow
        /// it. Parser fills it from full_name.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Adding a field means adding both a property and a matching Get call here. A property
        /// with no read line stays at its default after parsing.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            // The identity block starts here: branch, client name and status, fund card, and the
            // ID kind and number.
            this.BranchNo = unPacker.GetInt("branch_no", 0);
            this.ClientName = unPacker.GetStr("client_name", "");
            this.ClientStatus = unPacker.GetChar("client_status", ' ');
            this.FundCard = unPacker.GetStr("fund_card", "");
            // IdKind is a single-char code and IdNo is text. The summaries on the two properties
            // describe them.
            this.IdKind = unPacker.GetChar("id_kind", ' ');
            this.IdNo = unPacker.GetStr("id_no", "");
            this.IdAddress = unPacker.GetStr("id_address", "");
            this.Mobiletelephone = unPacker.GetStr("mobiletelephone", "");
            this.Fax = unPacker.GetStr("fax", "");
            this.Zipcode = unPacker.GetStr("zipcode", "");
            this.EMail = unPacker.GetStr("e_mail", "");
            // open_date is read as an int, like every other date in this reply.
            this.OpenDate = unPacker.GetInt("open_date", 0);
            this.Nationality = unPacker.GetStr("nationality", "");
            this.Address = unPacker.GetStr("address", "");
            this.MailName = unPacker.GetStr("mail_name", "");
            this.RiskInfo = unPacker.GetStr("risk_info", "");
            this.AccountData = unPacker.GetStr("account_data", "");
            // OrganProp is a char code and OrganName is free text, read from separate fields.
            this.OrganProp = unPacker.GetChar("organ_prop", ' ');
            this.OrganName = unPacker.GetStr("organ_name", "");
            // ClientGroup is an int code, and GroupName is its text, read separately. Nothing here
            // checks that the two agree.
            this.ClientGroup = unPacker.GetInt("client_group", 0);
            this.GroupName = unPacker.GetStr("group_name", "");
            // FullName is read from full_name.
            this.FullName = unPacker.GetStr("full_name", "");
            this.RiskName = unPacker.GetStr("risk_name", "");
            this.AccountDataName = unPacker.GetStr("account_data_name", "");
            this.Phonecode = unPacker.GetStr("phonecode", "");
            // ClientId, FundAccount and ClientRights are all kept as text.
            this.ClientId = unPacker.GetStr("client_id", "");
            this.FundAccount = unPacker.GetStr("fund_account", "");
            this.ClientRights = unPacker.GetStr("client_rights", "");
            this.ForeignFlag = unPacker.GetChar("foreign_flag", ' ');
            // The corp group, risk level and begin/end dates are all ints with fallback 0, and
            // nothing here range-checks them.
            this.CorpClientGroup = unPacker.GetInt("corp_client_group", 0);
            this.CorpRiskLevel = unPacker.GetInt("corp_risk_level", 0);
            this.CorpBeginDate = unPacker.GetInt("corp_begin_date", 0);
            this.CorpEndDate = unPacker.GetInt("corp_end_date", 0);
            this.AmlRiskLevel = unPacker.GetInt("aml_risk_level", 0);
            // paper_score is read as an int with fallback 0.
            this.PaperScore = unPacker.GetInt("paper_score", 0);
            this.ClientGender = unPacker.GetChar("client_gender", ' ');
            this.EnEntrustWay = unPacker.GetStr("en_entrust_way", "");
            this.InvestAdvice = unPacker.GetStr("invest_advice", "");
            // The ID validity dates are ints, read from id_begindate and id_enddate.
            this.IdBegindate = unPacker.GetInt("id_begindate", 0);
            this.IdEnddate = unPacker.GetInt("id_enddate", 0);
            this.ProfitFlag = unPacker.GetChar("profit_flag", ' ');
            // The contact fields start here. Most are text, but the kind codes are single chars.
            this.EnContactType = unPacker.GetStr("en_contact_type", "");
            this.ControlPerson = unPacker.GetStr("control_person", "");
            this.SecRelationName = unPacker.GetStr("sec_relation_name", "");
            this.SecRelationPhone = unPacker.GetStr("sec_relation_phone", "");
            this.SocialralType = unPacker.GetChar("socialral_type", ' ');
            this.ContactName = unPacker.GetStr("contact_name", "");
            this.MobileTel = unPacker.GetStr("mobile_tel", "");
            // RelationIdKind is a char code paired with the RelationIdNo text.
            this.RelationIdKind = unPacker.GetChar("relation_id_kind", ' ');
            this.RelationIdNo = unPacker.GetStr("relation_id_no", "");
            this.ContactTel = unPacker.GetStr("contact_tel", "");
            // The four instrepr fields are read together: a char kind code, then number, telephone
            // and name as text.
            this.InstreprIdKind = unPacker.GetChar("instrepr_id_kind", ' ');
            this.InstreprIdNo = unPacker.GetStr("instrepr_id_no", "");
            this.InstreprTel = unPacker.GetStr("instrepr_tel", "");
            this.InstreprName = unPacker.GetStr("instrepr_name", "");
            // DegreeCode is a single char, while CityNo, NationId and ProfessionCode are text.
            this.DegreeCode = unPacker.GetChar("degree_code", ' ');
            this.CityNo = unPacker.GetStr("city_no", "");
            this.NationId = unPacker.GetStr("nation_id", "");
            this.ProfessionCode = unPacker.GetStr("profession_code", "");
            this.BusinessLicence = unPacker.GetStr("business_licence", "");
            this.IndustryRange = unPacker.GetStr("industry_range", "");
            this.IndustryType = unPacker.GetStr("industry_type", "");
            // CorpRiskType and CorpRiskComfirm are separate char codes, and the second keeps its
            // spelling from the wire field corp_risk_comfirm.
            this.CorpRiskType = unPacker.GetChar("corp_risk_type", ' ');
            this.CorpRiskComfirm = unPacker.GetChar("corp_risk_comfirm", ' ');
            this.CompanyName = unPacker.GetStr("company_name", "");
            this.RelationTel = unPacker.GetStr("relation_tel", "");
            this.OfficeTel = unPacker.GetStr("office_tel", "");
            this.MsnId = unPacker.GetStr("msn_id", "");
            this.Officezip = unPacker.GetStr("officezip", "");
            // benefit_person is the last field read, and it is stored as text.
            this.BenefitPerson = unPacker.GetStr("benefit_person", "");
        }

        /// <summary>
        /// PaperScore is an int, and the properties after it are declared in an order different
        /// from the reads.
        /// </summary>
        public int PaperScore { get; set; }

        public string Phonecode { get; set; }

        public char ProfitFlag { get; set; }

        public string RiskInfo { get; set; }

        public string RiskName { get; set; }
        public string SecRelationName { get; set; }
        public string SecRelationPhone { get; set; }

        public char SocialralType { get; set; }

        public string Nationality { get; set; }

        /// <summary>
        /// 机构性质
        /// </summary>
        public char OrganProp { get; set; }

        /// <summary>
        /// OrganName comes from organ_name as text.
        /// </summary>
        public string OrganName { get; set; }

        /// <summary>
        /// 营业部
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 证件类型
        /// </summary>
        public char IdKind { get; set; }

        /// <summary>
        /// 证件号码
        /// </summary>
        public string IdNo { get; set; }

        public string IdAddress { get; set; }
        /// <summary>
        /// Read from client_id as text, and not related in code to FundAccount.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 客户姓名
        /// </summary>
        public string ClientName { get; set; }

        /// <summary>
        /// 客户状态
        /// </summary>
        public char ClientStatus { get; set; }

        /// <summary>
        /// 客户类别
        /// </summary>
        public int ClientGroup { get; set; }

        /// <summary>
        /// GroupName comes from group_name.
        /// </summary>
        public string GroupName { get; set; }

        public string FundAccount { get; set; }

        /// <summary>
        /// 客户权限
        /// </summary>
        public string ClientRights { get; set; }

        /// <summary>
        /// FundCard comes from fund_card as text.
        /// </summary>
        public string FundCard { get; set; }

        public string Fax { get; set; }

        public string MailName { get; set; }

        public string AccountData { get; set; }

        public string AccountDataName { get; set; }

        public string Zipcode { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public char ClientGender { get; set; }

        public string EnEntrustWay { get; set; }

        public string InvestAdvice { get; set; }

        public char ForeignFlag { get; set; }

        public int CorpClientGroup { get; set; }

        public int CorpRiskLevel { get; set; }

        public int CorpBeginDate { get; set; }

        public int CorpEndDate { get; set; }

        public int AmlRiskLevel { get; set; }

        public int OpenDate { get; set; }

        public string Mobiletelephone { get; set; }

        public string EMail { get; set; }

        public string Address { get; set; }

        public int IdBegindate { get; set; }

        public int IdEnddate { get; set; }

        /// <summary>
        /// Parser does not assign RequestID.
        /// </summary>
        public int RequestID { get; set; }

        public string EnContactType { get; set; }

        public string ControlPerson { get; set; }

        public string ContactName { get; set; }

        public string MobileTel { get; set; }

        public string ContactTel { get; set; }

        public char RelationIdKind { get; set; }

        public string RelationIdNo { get; set; }

        public char InstreprIdKind { get; set; }

        public string InstreprIdNo { get; set; }

        public string InstreprTel { get; set; }

        public string InstreprName { get; set; }

        public char DegreeCode { get; set; }

        public string CityNo { get; set; }

        public string ProfessionCode { get; set; }
        public string NationId { get; set; }

        public string BusinessLicence { get; set; }

        public string IndustryRange { get; set; }

        public string IndustryType { get; set; }

        public char CorpRiskType { get; set; }

        public char CorpRiskComfirm { get; set; }

        public string CompanyName { get; set; }

        public string RelationTel { get; set; }

        public string OfficeTel { get; set; }

        public string MsnId { get; set; }

        public string Officezip { get; set; }

        public string BenefitPerson { get; set; }
    }
}
