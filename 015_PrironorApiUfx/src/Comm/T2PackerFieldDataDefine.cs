namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// The width and scale the request classes declare their packed fields with: the widest
    /// field the packer takes and the default number of decimals (the same values as the
    /// AddField defaults).
    /// </summary>
    public enum T2PackerFieldDataDefine
    {
        FIELD_PRECISION_DEFAULT = 4,
        FIELD_MAX_PRECISION = 16000000,
    }
}
