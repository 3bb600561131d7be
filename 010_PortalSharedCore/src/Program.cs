/*
 * Console entry point that writes one greeting line and exits.
 */
using System;

namespace Portal.Shared.Core
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Hello World!");
        }
    }
}
