// Stand-in for the outside helper program RegGetWord.exe that Program.Main starts and waits for.
// The real helper is not part of this project; this one does nothing and exits 0.
static class Program
{
    static int Main()
    {
        return 0;
    }
}
