/*
 * Entry point whose Main is empty, so running it does nothing.
 */
namespace BankPosOperations
{
    class Program
    {
        static void Main(string[] args)
        {
        }
    }
}
