/*
 * Test harness for the static TapjoyWrapper. Start subscribes logging lambdas to its points,
 * purchase, ad, featured-app, view-closed and video events. It then sets the video cache count,
 * transition, colour, banner size and placement, and requests the point balance. OnGUI draws
 * labelled rows of buttons for points, purchases, banners and the full-screen featured app, each
 * calling the matching TapjoyWrapper method. Outcomes of those calls are logged by the handlers
 * registered in Start.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System.Collections;



public class TapjoyWrapperTestLogic : MonoBehaviour
{
	public void Start()
	{
		// Each handler is an anonymous lambda with no stored reference, so it cannot later be
		// detached with -=.
		TapjoyWrapper.GotPointsCountEvent += ( ( int points ) =>
		{
			Debug.Log( string.Format( "### You have {0} points", points ) );
		} );
		
		TapjoyWrapper.GotPointsCountFailedEvent += ( ( string error ) =>
		{
			Debug.Log( string.Format( "### GotPointsCountFailedEvent: {0}", error ) );
		} );
		
		
		TapjoyWrapper.PointsAddedEvent += ( ( int points ) =>
		{
			Debug.Log( string.Format( "### You received {0} new points", points ) );
		} );
		
		TapjoyWrapper.PointsAddedFailedEvent += ( ( string error ) =>
		{
			Debug.Log( string.Format( "### PointsAddedFailedEvent: {0}", error ) );
		} );
		
		
		TapjoyWrapper.PurchasedItemsListReceivedEvent += ( ( List<KeyValuePair<string,int>> items ) =>
		{
			StringBuilder sb = new StringBuilder();
			
			// The leading blank AppendLine puts the first item on its own line. Items A=5 and B=3
			// log "### PurchasedItems: " followed by two indented "### Title: … Price: …" lines.
			sb.AppendLine();
			foreach( var item in items )
				sb.AppendLine( string.Format( "  ### Title: {0} Price: {1}", item.Key, item.Value ) );
			
			Debug.Log( "### PurchasedItems: " + sb.ToString() );
		} );
		
		
		// Event ad received
		TapjoyWrapper.AdReceivedEvent += ( ( ) =>
		{
			Debug.Log( "### AdReceivedEvent" );
		} );
		
		TapjoyWrapper.AdReceivedFailedEvent += ( ( string error ) =>
		{
			Debug.Log( string.Format( "### AdReceivedFailedEvent: {0}", error ) );
		} );

		TapjoyWrapper.FeaturedAppReceivedEvent += ( ( Hashtable ht ) =>
		{
			// A null table is logged as "(no featured app)". A non-null table is indexed by
			// "name", and that entry's ToString is logged.
			Debug.Log( string.Format( "### FeaturedAppReceivedEvent: {0}", ht == null ? "(no featured app)" : ht["name"].ToString() ) );
		} );
		
		TapjoyWrapper.FeaturedAppReceivedFailedEvent += ( ( string error ) =>
		{
			Debug.Log( string.Format( "### FeaturedAppReceivedFailedEvent: {0}", error ) );
		} );
		
		
		// Event view closed
		TapjoyWrapper.ViewClosedEvent += ( ( ) =>
		{
			Debug.Log( "### ViewClosedEvent" );
		} );
		
		
		// Event purchase downloaded ( we can refresh the purchased items )
		TapjoyWrapper.PurchaseDownloadedEvent += ( ( ) =>
		{
			Debug.Log( "### PurchaseDownloadedEvent, refreshing purchased items" );
			// The purchased-item list is requested again, and any answer is handled by the
			// PurchasedItemsListReceivedEvent lambda above.
			TapjoyWrapper.GetPurchasedItems();
		} );
		
		
		// Event video
		TapjoyWrapper.VideoCompleteEvent += ( () =>
		{
			Debug.Log( "### VideoCompleteEvent" );
		} );
		
		TapjoyWrapper.VideoErrorEvent += ( ( error ) =>
		{
			Debug.Log( string.Format( "### VideoErrorEvent: {0}", error ) );
		} );
		
		
		// These settings are assigned once, before the first balance request below.
		TapjoyWrapper.VideoCacheCount = 4;
		TapjoyWrapper.TransitionEffect = 1;
		TapjoyWrapper.UserDefinedColor = Color.magenta;
		TapjoyWrapper.AdContentSize = TapjoyAdContentSize.Size_320x50;
		TapjoyWrapper.AdPlacement = TapjoyAdPlacement.Right;
		
		// The initial balance request, made after all handlers are attached so that its outcome
		// can be logged.
		TapjoyWrapper.GetTapPoints();
	}


	void OnGUI()
	{
		GUILayoutOption[] Options = { GUILayout.MaxWidth( Screen.width ), GUILayout.MaxHeight( Screen.height ) };
		
		// The area covers the full width but only the top 80% of the height, so on an
		// 800-pixel-tall screen the buttons use rows 0 to 640.
		GUILayout.BeginArea( new Rect( 0, 0, Screen.width, Screen.height * 0.8f ) );
		GUILayout.BeginVertical( Options );
			
		// Points is read on every GUI pass, so the label always shows the wrapper's current value.
		GUILayout.Label("Points: " + TapjoyWrapper.Points);
		
		GUILayout.BeginHorizontal( Options );
		if( GUILayout.Button( "GetTapPoints", Options ) )
			TapjoyWrapper.GetTapPoints();
		
		// Fixed test amounts: each click awards 20 points or spends 2.
		if( GUILayout.Button( "AwardTapPoints( 20 )", Options ) )
			TapjoyWrapper.AwardTapPoints( 20 );
		
		if( GUILayout.Button( "SpendTapPoints( 2 )", Options ) )
			TapjoyWrapper.SpendTapPoints( 2 );
		
		if( GUILayout.Button( "ActionComplete", Options ) )
			TapjoyWrapper.ActionComplete( "some_action" );
		
		GUILayout.EndHorizontal();
		
		
		GUILayout.Label("Achats");
		GUILayout.BeginHorizontal( Options );
		if( GUILayout.Button( "GetPurchasedItems", Options ) )
			TapjoyWrapper.GetPurchasedItems();
		
		if( GUILayout.Button( "ShowVirtualGoods", Options ) )
			TapjoyWrapper.ShowVirtualGoods();
		
		if( GUILayout.Button( "ShowOffers", Options ) )
			TapjoyWrapper.ShowOffers();
		
		GUILayout.EndHorizontal();
		
		
		GUILayout.Label("Bannieres");
		GUILayout.BeginHorizontal( Options );
		if( GUILayout.Button( "CreateBanner", Options ) )
			TapjoyWrapper.CreateBanner();
		
		if( GUILayout.Button( "RefreshBanner", Options ) )
			TapjoyWrapper.RefreshBanner();
		
		if( GUILayout.Button( "DestroyBanner", Options ) )
			TapjoyWrapper.DestroyBanner();
		
		GUILayout.EndHorizontal();
		
		
		GUILayout.Label("Pub plein ecran");
		GUILayout.BeginHorizontal( Options );
		// Only the property's current value is logged; nothing is requested.
		if( GUILayout.Button( "IsFeaturedAppReady", Options ) )
			Debug.Log( "is featured app ready? " + TapjoyWrapper.IsFeaturedAppReady );
		
		if( GUILayout.Button( "ShowFeaturedApp", Options ) )
			TapjoyWrapper.ShowFeaturedApp();
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}
}
