using System.Collections.Generic;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.Business.Core.Services.Interface
{
    /// <summary>
    /// Storage contract for user-defined combination contracts and their display order; write
    /// methods report success as bool.
    /// </summary>
    public interface IUserCombContractDao
    {
        /// <summary>
        /// 查询组合另类合约列表
        /// </summary>
        /// <returns> UserCombContractModel </returns>
        List<UserCombContractModel> GetUserCombContractList();

        /// <summary>
        /// 增加组合另类合约
        /// </summary>
        /// <param name="userComb">UserCombContractModel</param>
        /// <returns> bool </returns>
        bool AddUserCombContract(UserCombContractModel userComb);

        /// <summary>
        /// 编辑组合另类合约
        /// </summary>
        /// <param name="userComb">UserCombContractModel</param>
        /// <returns> bool </returns>
        bool UpdateUserCombContract(UserCombContractModel userComb);

        /// <summary>
        /// 删除用户另类合约
        /// </summary>
        /// <param name="userComb">UserCombContractModel</param>
        /// <returns> bool </returns>
        bool DeleteUserCombContract(UserCombContractModel userComb);

        /// <summary>
        /// 获取组合另类合约按合约排序方式
        /// </summary>
        /// <returns> Dictionary[string, int] </returns>
        Dictionary<string, int> GetUserCombProductSort();

        /// <summary>
        /// 设置组合另类合约按合约排序方式
        /// </summary>
        /// <param name="sort"> Dictionary[string, int] </param>
        /// <returns> bool </returns>
        bool SetUserCombProductSort(Dictionary<string, int> sort);

        /// <summary>
        /// 获取组合另类合约按合约排序方式
        /// </summary>
        /// <returns> Dictionary[long, int] </returns>
        Dictionary<long, int> GetUserCombCodeSort();

        /// <summary>
        /// 设置组合另类合约按合约排序方式
        /// </summary>
        /// <param name="sort"> Dictionary[long, int] </param>
        /// <returns> bool </returns>
        bool SetUserCombCodeSort(Dictionary<long, int> sort);
    }
}
