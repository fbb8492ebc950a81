/// <summary>
/// Base elixirs grow on probe tables and are kept in the tank; the others are made in machines
/// and kept in the elixir storage.
/// </summary>
public enum MedicineType
{
	BaseElixir,
	Mixture,
	Drops
}
