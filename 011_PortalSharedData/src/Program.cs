/*
 * Console entry point that only prints a fixed greeting and exits.
 */
using System;

namespace Portal.Shared.Data
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Hello World!");
        }
    }
}
