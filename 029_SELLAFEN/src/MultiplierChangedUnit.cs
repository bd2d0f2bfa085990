/// <summary>
/// Pairs an integer ContractMultiplier with a double ChangedUnit, with no logic.
/// </summary>
public class MultiplierChangedUnit
{
    public int ContractMultiplier { get;set;}
    public double ChangedUnit { get;set;}
}
