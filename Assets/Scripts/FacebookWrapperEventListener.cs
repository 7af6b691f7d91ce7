/*
 * Logs every result that FacebookWrapperManager reports through its static events. Each handler
 * writes one Debug.Log line naming the event, plus any error, query string or returned object. The
 * REST and image-upload success handlers also pass their result to ResultLogger.logObject.
 * Handlers are attached in OnEnable and detached in OnDisable, so messages are logged only while
 * the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class FacebookWrapperEventListener : MonoBehaviour
{
	/// <summary>
	/// Subscribing here rather than in Start means that disabling and re-enabling the component
	/// re-attaches the handlers. Every += here needs a matching -= in OnDisable.
	/// </summary>
	void OnEnable()
	{
		FacebookWrapperManager.authDidSucceedEvent += authDidSucceedEvent;
		FacebookWrapperManager.authDidFailedEvent += authDidFailedEvent;
		FacebookWrapperManager.dialogDidSucceedEvent += dialogDidSucceedEvent;
		FacebookWrapperManager.dialogWasCancelledEvent += dialogWasCancelledEvent;
		FacebookWrapperManager.dialogDidFailEvent += dialogDidFailEvent;
		FacebookWrapperManager.graphRequestDidSucceedEvent += graphRequestDidSucceedEvent;
		FacebookWrapperManager.graphRequestDidFailEvent += graphRequestDidFailEvent;
		FacebookWrapperManager.restRequestDidSucceedEvent += restRequestDidSucceedEvent;
		FacebookWrapperManager.restRequestDidFailEvent += restRequestDidFailEvent;
		FacebookWrapperManager.imageUploadDidSucceedEvent += imageUploadDidSucceedEvent;
		FacebookWrapperManager.imageUploadDidFailEvent += imageUploadDidFailEvent;
		// The two access-token handlers are named without the Event suffix, so the names on each
		// side of += differ here, unlike the lines above.
		FacebookWrapperManager.extendAccessTokenSucceededEvent += extendAccessTokenSucceeded;
		FacebookWrapperManager.extendAccessTokenFailedEvent += extendAccessTokenFailed;
	}

	/// <summary>
	/// This must list exactly the same method pairs as OnEnable. The events are static, so a
	/// handler left attached would keep this component referenced and still invoked after it is
	/// disabled or destroyed.
	/// </summary>
	void OnDisable()
	{
		FacebookWrapperManager.authDidSucceedEvent -= authDidSucceedEvent;
		FacebookWrapperManager.authDidFailedEvent -= authDidFailedEvent;
		FacebookWrapperManager.dialogDidSucceedEvent -= dialogDidSucceedEvent;
		FacebookWrapperManager.dialogWasCancelledEvent -= dialogWasCancelledEvent;
		FacebookWrapperManager.dialogDidFailEvent -= dialogDidFailEvent;
		FacebookWrapperManager.graphRequestDidSucceedEvent -= graphRequestDidSucceedEvent;
		FacebookWrapperManager.graphRequestDidFailEvent -= graphRequestDidFailEvent;
		FacebookWrapperManager.restRequestDidSucceedEvent -= restRequestDidSucceedEvent;
		FacebookWrapperManager.restRequestDidFailEvent -= restRequestDidFailEvent;
		FacebookWrapperManager.imageUploadDidSucceedEvent -= imageUploadDidSucceedEvent;
		FacebookWrapperManager.imageUploadDidFailEvent -= imageUploadDidFailEvent;
		FacebookWrapperManager.extendAccessTokenSucceededEvent -= extendAccessTokenSucceeded;
		FacebookWrapperManager.extendAccessTokenFailedEvent -= extendAccessTokenFailed;
	}


	/// <summary>
	/// Success carries no payload, so only the event name is logged.
	/// </summary>
	void authDidSucceedEvent()
	{
		Debug.Log( "FacebookWrapperEventListener::authDidSucceedEvent" );
	}


	void authDidFailedEvent( string error )
	{
		Debug.Log( "FacebookWrapperEventListener::authDidFailedEvent with error : " + error );
	}
	
	
	/// <summary>
	/// The object is joined to the message with +, so its ToString text is logged, and a null
	/// object adds nothing.
	/// </summary>
	void graphRequestDidSucceedEvent( object obj )
	{
		Debug.Log( "FacebookWrapperEventListener::graphRequestDidSucceedEvent. return object : " + obj );
	}

	void graphRequestDidFailEvent( string error )
	{
		Debug.Log( "FacebookWrapperEventListener::graphRequestDidFailEvent with error : " + error );
	}
	
	
	/// <summary>
	/// The query string is logged as received, without parsing.
	/// </summary>
	void dialogDidSucceedEvent( string querystring )
	{
		Debug.Log( "FacebookWrapperEventListener::dialogDidSucceedEvent: " + querystring );
	}
	
	
	void dialogWasCancelledEvent()
	{
		Debug.Log( "FacebookWrapperEventListener::dialogWasCancelledEvent" );
	}
	
	
	void dialogDidFailEvent( string error )
	{
		Debug.Log( "FacebookWrapperEventListener::dialogDidFailEvent: " + error );
	}
	
	
	/// <summary>
	/// Only a fixed line is logged here; writing out the result object is left to
	/// ResultLogger.logObject.
	/// </summary>
	void restRequestDidSucceedEvent( object result )
	{
		Debug.Log( "FacebookWrapperEventListener::restRequestDidSucceedEvent" );
		ResultLogger.logObject( result );
	}
	
	
	void restRequestDidFailEvent( string error )
	{
		Debug.Log( "FacebookWrapperEventListener::restRequestDidFailEvent: " + error );
	}
	
	
	/// <summary>
	/// The Hashtable result is handed to the same ResultLogger.logObject used for REST results.
	/// </summary>
	void imageUploadDidSucceedEvent( Hashtable result )
	{
		Debug.Log( "FacebookWrapperEventListener::imageUploadDidSucceedEvent" );
		ResultLogger.logObject( result );
	}
	
	
	void imageUploadDidFailEvent( string error )
	{
		Debug.Log( "FacebookWrapperEventListener::imageUploadDidFailEvent: " + error );
	}

	
	void extendAccessTokenSucceeded()
	{
		Debug.Log( "FacebookWrapperEventListener::extendAccessTokenSucceeded" );
	}
	
	void extendAccessTokenFailed( string error )
	{
		Debug.Log( "FacebookWrapperEventListener::extendAccessTokenFailed: " + error );
	}
}
