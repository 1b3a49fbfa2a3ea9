// Starts the stand-in bank gateway of Gateway.cs on 127.0.0.1: BankGateway.exe [port], 8780 by default.
using System;
using System.Threading;

namespace BankGateway
{
    class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8780;
            new Gateway(port).Start();
            Console.WriteLine("Stand-in bank gateway on http://127.0.0.1:" + port + "/, declining every sale");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
