// The phone's part: starts ChineseInput as the phone does (App, Launching, /MainPage.xaml) and
// passes it the commands read from standard input, one a line (see README), printing what the
// phone does after each: message boxes, launched tasks, clipboard, pages, an app exit.
using System;
using PhoneHost;

class Program
{
    static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Phone phone = new Phone();
        Console.Write(phone.Start());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            Console.Write(phone.Run(line));
        }
    }
}
