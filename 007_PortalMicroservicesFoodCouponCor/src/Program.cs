/*
 * Entry point that only prints a fixed greeting to the console.
 */
using System;

namespace Portal.Microservices.FoodCoupon.Core {
    class Program {
        static void Main(string[] args) {
            Console.WriteLine("Hello World!");
        }
    }
}
