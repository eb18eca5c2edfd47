// The start: `dotnet run --project example` loads the Menu and reads one command a line from
// standard input (end of input quits). PlayerPrefs live in the file PLAYERPREFS_FILE names, by
// default playerprefs.txt in the working directory.
using System;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Host host = new Host(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt");
            Console.Write(host.Executar("wait 0"));
            string linha;
            while (!host.Encerrado && (linha = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + linha);
                Console.Write(host.Executar(linha));
            }
            if (!host.Encerrado) Console.Write(host.Executar("quit"));
        }
    }
}
