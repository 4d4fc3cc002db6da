/*
 * Sends property-change event names to a tracker. Init stores the tracker and registers an event
 * for each name in the pre-registration list, prefixed with "PropertyLog_". RegisterEvent needs
 * Init to have run first. Log prints nothing while LOGGING is false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class that tracks events of user property changes (server and local)
/// </summary>
public static class PropertyLogManager
{
	/// <summary>
	/// Names that Init registers, in list order, once a tracker is supplied.
	/// </summary>
	private static List<string> _preRegistrationProperties = new List<string>();
	private static Tracker _tracker = null;
	
	public static void Init(Tracker tracker)
	{
		Log( "PropertyLogManager::Init - " + tracker.GetType().ToString() );
		
		_tracker = tracker;
		foreach( string property in _preRegistrationProperties )
		{
			RegisterEvent( property );
		}
	}
	
	public static void Register( string property )
	{
	}
	
	private static void RegisterEvent( string property )
	{
		Log( "PropertyLogManager::RegisterEvent - " + property );
		
		_tracker.AddEvent( EVENT_PREFIX + property, null );
	}
	
	
	/** Constants **/
	
	/// debug flagger
	private const bool LOGGING = false;
	private const string EVENT_PREFIX = "PropertyLog_";
	
	private static void Log( string message )
	{
		if ( LOGGING )
		{
			Debug.Log( message );
		}
	}

}
