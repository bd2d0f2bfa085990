using System.Collections.Concurrent;

namespace Prironor.External.UserOperateInfoCollect
{
    /// <summary>
    /// Counts how often the user runs each operation (order screens and tools).
    /// </summary>
    public class UserOperateInfoService
    {
        private static readonly UserOperateInfoService Instance = new UserOperateInfoService();
        private readonly ConcurrentDictionary<string, int> _records = new ConcurrentDictionary<string, int>();

        public static UserOperateInfoService GetInstance() => Instance;

        public void AddOperateRecord(string operate)
        {
            _records.AddOrUpdate(operate, 1, (_, n) => n + 1);
        }

    }
}
