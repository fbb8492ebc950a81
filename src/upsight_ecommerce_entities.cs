public enum UpsightBuildingAction
{
    Build,
    Stored,
    Restored
}

public enum UpsightCurrencyAction
{
    Spend,
    Earn
}

/// <summary>
/// None comes first, so an unset UpsightCurrencyType is None. Reordering the members changes their
/// numeric values.
/// </summary>
public enum UpsightCurrencyType
{
    None,
    Soft,
    Hard,
	Mixed
}
