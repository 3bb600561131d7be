/*
 * Console entry point that prints one fixed greeting and exits.
 */
namespace Portal.Shared.Domain
{
    class Program
    {
        static void Main(string[] args)
        {
            System.Console.WriteLine("Hello World!");
        }
    }
}
