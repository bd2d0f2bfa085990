// The names an iceberg command is sent and shown under (IcebergOrder).
namespace Prironor.AlgoOrder.Official.Iceberg
{
    /// <summary>Trigger ids of the command.</summary>
    internal static class Trigger
    {
        public const string SimpleEntrust = "SimpleEntrust";
    }

    /// <summary>Execute ids of the command.</summary>
    internal static class Execute
    {
        public const string FIXEDLIMIT = "FIXEDLIMIT";
    }

    /// <summary>Work names: the command's user tag and the resource key of the order's title.</summary>
    internal static class WorkName
    {
        public const string SimpleEntrust = "SimpleEntrust";
        public const string Iceberg = "Iceberg";
    }

    /// <summary>Group the order is listed under.</summary>
    internal static class WorkGroup
    {
        public const string Iceberg = "算法策略委托";
    }

    /// <summary>Image of the order in the list; none.</summary>
    internal static class WorkImage
    {
        public const string ImageUrl = "";
    }
}
