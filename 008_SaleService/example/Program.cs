/*
 * Reads a bank name, card number and amount from the command line, runs one sale through
 * Payment.DoSale and prints its result.
 */
using System;
using SaleUtility;

namespace SaleService.Example
{
    /// <summary>
    /// Runs one card sale through Payment.DoSale and prints the XML result:
    /// SaleExample.exe bank cardNumber amount
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: SaleExample.exe <bank> <card number> <amount>");
                Console.Error.WriteLine("banks: " + string.Join(", ", Enum.GetNames(typeof(BankType))));
                return 1;
            }
            // The bank name matches a BankType member regardless of case; an unknown name makes
            // Enum.Parse throw instead of printing the usage text.
            Payment payment = new Payment((BankType)Enum.Parse(typeof(BankType), args[0], true), null, false);
            // The order id has twelve digits, from the year to the second, so two runs in the same
            // second send the same id.
            string orderId = DateTime.Now.ToString("yyMMddHHmmss");
            Console.WriteLine(payment.DoSale(args[1], "12", "30", "123", orderId, "1", args[2], "700100000", "PROVAUT", "123qweASD", "30691297"));
            return 0;
        }
    }
}
