/*
 * Declares a single parameterless UPI services test operation that returns nothing.
 */
namespace DrateTec.Interface
{
    public interface I_UPI_Services_Interface
    {
        void UPI_Services_Tester();
    }
}
