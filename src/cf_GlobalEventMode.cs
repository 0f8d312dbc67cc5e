using UnityEngine;


/// <summary>
/// specifies whether broadcasting an event to 'Try' or 'Throw' in case of a missing
/// receiver during send (i.e. broadcast).
/// </summary>
public enum cf_GlobalEventMode
{
    /// <summary>
    /// Chooses whether a send without any listener is tolerated or raises an error.
    /// </summary>
    DONT_REQUIRE_LISTENER,
    REQUIRE_LISTENER
};
