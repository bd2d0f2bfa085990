namespace SELLAFEN
{
    /// <summary>
    /// 账户登录函数
    /// </summary>
    public delegate Response AccoutChangeHandler(Account account);
}
