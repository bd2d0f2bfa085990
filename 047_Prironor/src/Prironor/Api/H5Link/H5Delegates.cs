using H5Sdk;
using H5LinkInternal;
using Prironor.Log;
using Prironor.DataModel;

namespace Prironor.Api.H5Link
{
/// <summary>
/// 回调取数据阶段发生err的回调
/// </summary>
public delegate void OnH5Error();
/// <summary>
/// 返回数据
/// </summary>
public delegate void RSP(object obj, bool isEnd = true);

}
