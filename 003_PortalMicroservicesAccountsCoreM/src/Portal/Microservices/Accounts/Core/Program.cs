/*
 * Console entry point that only prints a greeting and then exits.
 */
using System;

namespace Portal.Microservices.Accounts.Core
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Hello World!");
        }
    }
}
