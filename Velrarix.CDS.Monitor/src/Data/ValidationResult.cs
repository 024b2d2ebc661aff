/*
 * Read-only pair of a validity flag and a value, given at construction and read back through
 * IsValid and GetValue.
 */
namespace Velrarix.CDS.Monitor.Data
{
    public class ValidationResult<T>(bool isValid, T value)
    {
        private readonly bool isValid = isValid;
        private readonly T value = value;

        public bool IsValid()
        {
            return isValid;
        }

        public T GetValue()
        {
            return value;
        }
    }
}
