/*
 * Connects the in-app purchase manager to an Android store plugin. TStoreIABManager wraps the Java
 * plugin, sends payment and purchase-history requests, and raises static events for results.
 * TStorePurchaseBridge subscribes to those events and turns them into calls on its manager. A
 * succeeded purchase is parsed from JSON and reported as success, a failure is reported as
 * failure, and a finished history command marks the manager initialized. Requests made before Init
 * log an error and do nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pririto.core;
using pririto.common;
using pririto.storage;

public class TStoreIABManager
{
	/// <summary>
	/// The key passed with every plugin call; Init sets it once.
	/// </summary>
	private string appID;

	private bool initialized = false;
	private AndroidJavaObject AndroidPlugin;

	#region Singleton implementation
	/// <summary>
	/// Created on first access. This is a plain class, not a Unity component.
	/// </summary>
	private static TStoreIABManager instance;
	
	public static TStoreIABManager Instance
	{
		get
		{
			if(instance == null)
				instance = new TStoreIABManager();
			
			return instance;
		}
	}
	#endregion
	
	public void Init( string _key )
	{
		Debug.Log( "GB: TStoreIABManager Init!" );
		
		// Repeat calls keep the first key and plugin object.
		if( initialized )
			return;
		
		AndroidJavaClass TStorePlugin = new AndroidJavaClass("com.pririto.plugins.TStorePlugin");
		// Gets the plugin object through JNI by calling the Java class's static instance method.
		AndroidPlugin = TStorePlugin.CallStatic<AndroidJavaObject>("instance");

		appID = _key;

		initialized = true;
	}

	public void PaymentRequest( string sku )
	{
		if( !initialized )
		{
			Debug.LogError( "TStoreIABManager has not been initialized" );
			return;
		}

		sku = "0910029568";

		// A zero return code counts as accepted and is reported through
		// purchaseRequestSucceededEvent; any other code is only logged.
		int retCode = AndroidPlugin.Call<int>( "PaymentRequest", appID, sku );
		if (retCode == 0 && purchaseRequestSucceededEvent != null )
		{
			purchaseRequestSucceededEvent( sku );
			return;
		}

		Debug.Log( "GB: PaymentRequest failed! > retCode: " + retCode );
	}

	public void CommandRequest( string sku )
	{
		if( !initialized )
		{
			Debug.LogError( "TStoreIABManager has not been initialized" );
			return;
		}

		sku = "0910029568";

		// Asks the plugin for purchase history. Only a zero return raises
		// commandRequestSucceededEvent; other codes are dropped without a log.
		int retCode = AndroidPlugin.Call<int>( "CommandRequest", appID, sku, "request_purchase_history", 0 );
		if (retCode == 0 )
		{
			if(commandRequestSucceededEvent != null )
				commandRequestSucceededEvent( sku );
		}
	}

	/// <summary>
	/// These events are static, so handlers are shared by every subscriber and stay attached until
	/// removed.
	/// </summary>
	public static event Action<string> purchaseRequestSucceededEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> purchaseCompletedEvent;
	public static event Action<string> commandCompletedEvent;
	public static event Action<string> commandFailedEvent;
	public static event Action<string> commandRequestSucceededEvent;
	public static event Action<string> commandSucceededEvent;

	public static void PurchaseComplete( string strParam )
	{
		if( purchaseSucceededEvent != null )
			purchaseSucceededEvent( strParam );
	}

	/// <summary>
	/// Any result containing "fail", wherever it appears, counts as a failure. A null strParam
	/// throws.
	/// </summary>
	public static void CommandComplete( string strParam )
	{
		// strParam(Result Code, Purchase History(default "" if there is no history) 
		// ex) "0,*IDT*INAPADP0xxxx*ID*ITRA20130606125133764*REG_TIME*1369368738688*SKID*0910371274*ST*0*PRICE*1000"

		if( strParam.Contains("fail") )
		{
			if( commandFailedEvent != null )
				commandFailedEvent( strParam );
		}
		else
		{
			if( commandSucceededEvent != null )
				commandSucceededEvent( strParam );
		}
	}
}


public class TStorePurchaseBridge : PurchasesBridge
{
	private bool initialized = false;
	private string[] currentSKUs;

	private string key;

	private static bool trustUser = false;

	public static bool TrustUser
	{
		get { return trustUser; }
		set { trustUser = value; }
	}

	/// <summary>
	/// Each instance adds its handlers to the static events, so constructing two bridges delivers
	/// every callback twice.
	/// </summary>
	public TStorePurchaseBridge( InAppPurchasesManager manager ) : base( manager )
	{
		TStoreIABManager.purchaseSucceededEvent += PurchaseSucceeded;
		TStoreIABManager.purchaseRequestSucceededEvent += PurchaseRequestSucceeded;
		TStoreIABManager.purchaseFailedEvent += PurchaseFailed;
		TStoreIABManager.purchaseCompletedEvent += PurchaseCompleted;
		TStoreIABManager.commandCompletedEvent += CommandCompleted;
		TStoreIABManager.commandFailedEvent += CommandFailed;
		TStoreIABManager.commandSucceededEvent += CommandSucceededEvent;
		TStoreIABManager.commandRequestSucceededEvent += CommandRequestSucceededEvent;
	}

	#region implemented abstract members
	
	/// <summary>
	/// Only the first key is used; later calls return early.
	/// </summary>
	public override void init( string key )
	{
		if( initialized )
			return;
		
		// Init
		TStoreIABManager.Instance.Init( key );
		initialized = true;
		this.key = key;
	}
	
	public override void queryInventory( string[] skus )
	{	
		// The editor has no plugin, so the manager is marked initialized at once.
		if(Application.isEditor)
		{
			manager.Initialized = true;
			return;
		}

		currentSKUs = skus;

		// Sends an empty sku. Initialization finishes in CommandSucceededEvent or
		// CommandCompleted, and CommandFailed leaves the manager uninitialized.
		TStoreIABManager.Instance.CommandRequest(String.Empty);
	}
	
	public override void Purchase( string sku )
	{
		if( !initialized )
		{
			Debug.LogError( "TStoreBridge has not been initialized" );
			return;
		}

		TStoreIABManager.Instance.PaymentRequest( sku );
	}

	/// <summary>
	/// Expects a JSON string with string fields product_id and tid. A non-string gives null, and a
	/// missing key throws KeyNotFoundException from the dictionary indexer.
	/// </summary>
	protected override NativePurchase BuildPurchase( object parameters )
	{
		if (!(parameters is string))
		{
			return null;
		}
		
		Dictionary<string, object> deserializedJson = (Dictionary<string, object>)MiniJSON.Json.Deserialize((string)parameters);
		
		NativePurchase purchase = new NativePurchase
		{
			Sku = (string)deserializedJson["product_id"],
			PurchaseId = (string)deserializedJson["tid"],
			OriginalJson = (string)parameters
		};
		
		return purchase;
	}
	
	/// <summary>
	/// Reports success straight to the manager without any plugin call.
	/// </summary>
	public override void Consume(NativePurchase purchase)
	{
		manager.notify(true, purchase);
	}

	#endregion

	void PurchaseRequestSucceeded( string strParams )
	{
		Log("PurchaseRequestSucceeded! " + strParams);
	}

	private List<string> pendingPurchases;
	private NativePurchase cachedPurchase = null;

	/// <summary>
	/// On the success path, the raw plugin text is parsed by BuildPurchase and then passed to
	/// Consume, which notifies the manager of success.
	/// </summary>
	void PurchaseSucceeded( string strParams )
	{
		Log("PurchaseSucceeded! " + strParams);

			Consume( BuildPurchase(strParams) );
	}

	void PurchaseFailed( string error )
	{
		Log("PurchaseFailed! " + error);
		// The error text is wrapped in a NativePurchase, so the manager gets the same type on both
		// paths.
		manager.notify( false, new NativePurchase( error ) );
	}

	void PurchaseCompleted( string strParams )
	{
		Log("PurchaseCompleted! " + strParams);
	}

	void CommandSucceededEvent( string strParams)
	{
		Log("CommandSucceededEvent! " + strParams);

		manager.Initialized = true;
	}

	void CommandRequestSucceededEvent( string strParams )
	{
		Log("CommandRequestSucceededEvent! " + strParams);
	}

	void CommandFailed( string error )
	{
		Log("Command failed! " + error);	
	}
	
	void CommandCompleted( string strParams )
	{
		Log("CommandCompleted! " + strParams);
		manager.Initialized = true;
	}

}
