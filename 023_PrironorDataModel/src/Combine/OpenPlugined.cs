namespace Prironor.DataModel.Combine
{
    /// <summary>
    /// 激活菜单插件
    /// </summary>
    public class OpenPlugined
    {
        /// <summary>
        /// 菜单id
        /// </summary>
        public int Id;

        /// <param name="id">菜单id</param>
        public OpenPlugined(int id)
        {
            // Any int is accepted, and Id remains a writable public field.
            Id = id;
        }
    }
}
