/*
 * Holds the operator number and the server key used to reach the trading server, as plain get/set
 * properties over private fields.
 */
namespace CommonDataInterfaceCenter
{//操作员类
    public class Operator
    {
        private string _operatorNo;//操作员号
        private string _serverKey;//服务器ip地址

        public string OperatorNo//操作员登录属性
        {
            get { return this._operatorNo; }
            set { this._operatorNo = value; }
        }

        public string ServerKey//服务器ip地址属性
        {
            get { return this._serverKey; }
            set { this._serverKey = value; }
        }

    }
}
