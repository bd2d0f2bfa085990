namespace Prironor.DataModel.Common
{
    /// <summary>
    /// InternalAlgo is 0 and is the default when the field is unset.
    /// </summary>
    public enum LMEMifidAlgorithmIdType
    {
        InternalAlgo = 0,
        ExternalAlgo = 1,
        // Names other callers use; a name that means an existing value shares it.
        INTERNAL = 2,
        OrganisationalSelection = 3,
    }
}
