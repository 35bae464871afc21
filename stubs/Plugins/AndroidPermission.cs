// Stand-in for the UniAndroidPermission plug-in's AndroidPermission enum (the permissions the game asks for).
public enum AndroidPermission
{
    WRITE_EXTERNAL_STORAGE
}
