/*
 * Console entry point that only prints a fixed greeting and then exits.
 */
using System;

namespace Portal.Microservices.Finance.Core
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            System.Console.WriteLine("Hello World!");
        }
    }
}
