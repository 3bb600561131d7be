/*
 * Entry point that only writes a greeting to the console.
 */
using System;

namespace Portal.Microservices.Evaluation.Core
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Hello World!");
        }
    }
}
