/*
 * Console entry point that only prints a greeting and exits.
 */
using System;

namespace Portal.Microservices.Register.Core
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Hello World!");
        }
    }
}
