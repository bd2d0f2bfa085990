/*
 * Holds a string before and after filtering plus a flag; both strings start empty and the flag
 * false.
 */
using System.Security.Permissions;
namespace Prironor.DataModel.Common
{
    public class StrtoInt
    {
        public string PStrover { get; set; }    //过滤前的数据
        public string PStrNext { get; set; }   //过滤后的数据
        public bool iGetOver { get; set; }

        public StrtoInt()
        {
            PStrover = "";
            PStrNext = "";
            iGetOver = false;
        }
    }
}
