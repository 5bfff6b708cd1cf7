/*
 * Hands out ids 1, 2, 3 and so on from a static counter for the life of the process; Manager's
 * placeholders use -1 instead.
 */
using UnityEngine;

public static class IdGenerator
{
    private static int lastID;

    public static int GetUniqueID()
    {
        lastID++;
        return lastID;
    }
}
