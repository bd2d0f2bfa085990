/*
 * Builds the request for function 8105009 with the operator and password fields plus the
 * money_type_src and money_type_dest strings. InitParams declares nine fields, then appends nine
 * values in the same order. The password travels as the encoded bytes from Pwd rather than as
 * text.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	public class Req8105009 : IApiReq
	{
		public int RequestID { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }
        public string OperatorNo { get; set; }
        /// <summary>
        /// Derived on each read from Password by PwdString2Byte followed by Crypto.EncodeExCSharp;
        /// it has no setter of its own.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Password.PwdString2Byte());
            }
        }

        public string Password { get; set; }

		public char PasswordType { get; set; }

		public string UserToken { get; set; }

		public string MoneyTypeSrc { get; set; }

		public string MoneyTypeDest { get; set; }

		public int FunctionID
		{
			get
			{
				return 8105009;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// The field order here must match the AddValue order below: position five is password
			// (raw) and takes Pwd.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("money_type_src", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("money_type_dest", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Nine values, one per declared field in the same sequence; MoneyTypeSrc and
			// MoneyTypeDest close the row just as their fields close the declarations.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(OperatorNo);
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(MoneyTypeSrc);
			packer.AddValue(MoneyTypeDest);
		}
	}
}
