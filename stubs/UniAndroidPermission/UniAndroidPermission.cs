// Stand-in for the UniAndroidPermission plugin: a plain stand-in for running the game here.
// There is no Android device, so every permission counts as granted.

public enum AndroidPermission
{
    WRITE_EXTERNAL_STORAGE,
}

public static class UniAndroidPermission
{
    public static bool IsPermitted(AndroidPermission permission)
    {
        return true;
    }
}
