/*
 * Console entry point that only prints a greeting and then exits.
 */
using System;

namespace Portal.Microservice.Employee.Core
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Hello World!");
        }
    }
}
