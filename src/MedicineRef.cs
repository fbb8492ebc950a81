/// <summary>
/// Names one medicine by its type and its index within that type. Two references to the same
/// medicine are equal.
/// </summary>
public class MedicineRef
{
	public MedicineType type;
	public int id;

	public MedicineRef(MedicineType type, int id)
	{
		this.type = type;
		this.id = id;
	}

	public bool IsMedicineForTankElixir()
	{
		return type == MedicineType.BaseElixir;
	}

	public static bool operator ==(MedicineRef a, MedicineRef b)
	{
		if (System.Object.ReferenceEquals(a, b))
			return true;
		if ((object)a == null || (object)b == null)
			return false;
		return a.type == b.type && a.id == b.id;
	}

	public static bool operator !=(MedicineRef a, MedicineRef b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return this == obj as MedicineRef;
	}

	public override int GetHashCode()
	{
		return (int)type * 1000 + id;
	}

	public override string ToString()
	{
		return type + "(" + id + ")";
	}
}
