// Stand-in for the separately installed Samples Explorer program: it only says that it started.
class Program
{
    static void Main()
    {
        System.Console.WriteLine("Samples Explorer started.");
    }
}
