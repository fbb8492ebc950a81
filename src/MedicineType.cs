public enum MedicineType
{
}
