// Stand-in for the protector's hidden-string helper StringEncrypt.DecryptString.
// Its data is not in the tree, so it decodes nothing: it returns the key's decimal digits,
// which keeps the keys distinct and recovers nothing hidden.
public static class StringEncrypt
{
    public static string DecryptString(int n)
    {
        return n.ToString();
    }
}
