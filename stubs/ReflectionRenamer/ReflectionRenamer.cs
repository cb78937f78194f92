// Stand-in for the protector's runtime call ReflectionRenamer.InitializeControlNames, which puts
// back the control names that obfuscation renamed, for code that finds controls by name.
// Nothing here was renamed, so there is nothing to put back: it does nothing.
public static class ReflectionRenamer
{
    public static void InitializeControlNames()
    {
    }
}
