/*
 * Stores user combination contracts and their display ordering through the shared SqlQueueService
 * singleton. Each call tags its data with a SQLDataType code. Contract reads are limited to the
 * current operator number from ClientService, while both sort tables use an empty key. The public
 * API passes sort orders as dictionaries, and this class converts them to and from item lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Business.Core.Services.Interface;
using Prironor.DataModel.Common;
using Prironor.Persistence.Database.SqlLite;

namespace Prironor.Business.Core.Services.Impl
{
    public class UserCombContractSqlLiteDao : IUserCombContractDao
    {
        public List<UserCombContractModel> GetUserCombContractList()
        {
            // The untyped Select result is cast to a list, so for this data type the queue must
            // return a List<UserCombContractModel>.
            return (List<UserCombContractModel>)SqlQueueService.GetInstance().Select(ClientService.GetInstance().CurOperatorNo, (int)SQLDataType.Data_UserCombContract, null);
        }

        public bool AddUserCombContract(UserCombContractModel userComb)
        {
            SqlQueueService.GetInstance().AddSync(userComb, "", (int)SQLDataType.Data_UserCombContract);
            // The result is true whenever the call above returns, so only an exception from the
            // queue reports a problem.
            return true;
        }

        public bool DeleteUserCombContract(UserCombContractModel userComb)
        {
            SqlQueueService.GetInstance().Delete(userComb, "", (int)SQLDataType.Data_UserCombContract);
            return true;
        }

        public bool UpdateUserCombContract(UserCombContractModel userComb)
        {
            SqlQueueService.GetInstance().UpdateSync(userComb, "", (int)SQLDataType.Data_UserCombContract);
            return true;
        }

        public Dictionary<string, int> GetUserCombProductSort()
        {
            return ((List<ProductIDSortItem>)SqlQueueService.GetInstance()
                .Select("", (int)SQLDataType.Data_ProductIDSort, null))
                .ToDictionary(x => x.ProductID,x=>x.Index);
        }

        public Dictionary<long, int> GetUserCombCodeSort()
        {
            return ((List<UserCombSortItem>)SqlQueueService.GetInstance()
                .Select("", (int)SQLDataType.Data_UserCombSort, null))
                .ToDictionary(x => x.LocalID, x => x.Index);
        }

        public bool SetUserCombProductSort(Dictionary<string, int> sort)
        {
            List<ProductIDSortItem> needSaveSorts = new List<ProductIDSortItem>();
            foreach (var item in sort)
            {
                // Each entry becomes one row. For example, {"A"→0, "B"→1} yields two items with
                // indexes 0 and 1, which are saved together in one Update call.
                needSaveSorts.Add(new ProductIDSortItem() { ProductID = item.Key, Index = item.Value });
            }
            SqlQueueService.GetInstance().Update(needSaveSorts, string.Empty, (int)SQLDataType.Data_ProductIDSort);
            return true;
        }

        public bool SetUserCombCodeSort(Dictionary<long, int> sort)
        {
            List<UserCombSortItem> needSaveSorts = new List<UserCombSortItem>();
            foreach (var item in sort)
            {
                needSaveSorts.Add(new UserCombSortItem() { LocalID = item.Key, Index = item.Value });
            }
            SqlQueueService.GetInstance().Update(needSaveSorts, string.Empty, (int)SQLDataType.Data_UserCombSort);
            return true;
        }         
    }
}
