/*
 * Declares only a prefix string for tagging this class's log messages.
 */
using UnityEngine;

public class ForgeManager {
    public const string LOG_SCOPE = "ForgeManager:";
}
