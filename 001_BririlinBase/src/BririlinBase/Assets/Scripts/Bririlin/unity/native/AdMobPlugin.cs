/*
 * Static bridge that drives Android banner and interstitial ads through two Java plugin classes.
 * Init must run first: it stores the current app and, only on an Android build outside the editor,
 * binds the Java classes. Every call into Java is passed to app_.RunOnUiThread with true, and
 * every method repeats the Android-and-not-editor check, so other platforms get null, false, -1 or
 * nothing. Banners go create, Start, poll IsStart or IsLoad, then RemoveAdMobView; interstitials
 * go load, poll the state, then show.
 */
using bririlin.unity.ui;
using System;
using UnityEngine;
namespace bririlin.unity.native
{
	/// <summary>
	/// admobプラグイン
	/// </summary>
	public class AdMobPlugin
	{
		/// <summary>
		/// Set only by Init; any other method called before Init dereferences a null app_ and
		/// throws.
		/// </summary>
		static private IApplication app_;
		
		/// <summary>
		/// Both class handles stay null unless Init ran on Android outside the editor, which is why
		/// every use sits behind the same check.
		/// </summary>
		static AndroidJavaClass AdMobView;
		static AndroidJavaClass Interstitial;
		
		/// <summary>
		/// Holds the last adSize passed to CreateAdMobView; it is written inside the UI-thread
		/// delegate, so it is set on every platform.
		/// </summary>
		static internal int AdSize;
		
		/// <summary>
		/// 初期化
		/// </summary>
		static public void Init()
		{
			app_ = IApplication.GetCurrentApp();
			
			// Androidプラグインのときのみ有効
			if( bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
			   && bririlin.common.cfg.Config.UNITY_EDITOR == false )
			{
				AdMobView = new AndroidJavaClass( "bririlin.android.plugin.ad.AdMobView" );
				Interstitial = new AndroidJavaClass( "bririlin.android.plugin.ad.Interstitial" );
			}
		}
		
//ここからバナー広告
		/// <summary>
		/// Viewを作成
		/// </summary>
		/// <param name='adSize'>
		/// Ad size.
		/// </param>
		/// <param name='adUnitId'>
		/// Ad unit identifier.
		/// </param>
		static public AndroidJavaObject CreateAdMobView( int adSize, string adUnitId )
		{
			// The delegate's result is cast back to AndroidJavaObject, so callers get null when
			// the check fails.
			return ( AndroidJavaObject )app_.RunOnUiThread( delegate()
			{
				AdSize = adSize;
				// Androidプラグインのときのみ有効（バナー広告）
				if( bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
				   && bririlin.common.cfg.Config.UNITY_EDITOR == false )
				{
					return AdMobView.CallStatic<AndroidJavaObject>( "createAdMobView", adSize, adUnitId );
				}
				return null;
			}, true );
		}
		
		/// <summary>
		/// Viewを削除
		/// </summary>
		/// <param name='obj'>
		/// Object.
		/// </param>
		static public void RemoveAdMobView( AndroidJavaObject obj )
		{
			// The Java side is told to remove its view through a static call that does not take
			// obj; obj is disposed afterwards only when it is non-null.
			app_.RunOnUiThread( delegate()
			{
				// Androidプラグインのときのみ有効（バナー広告）
				if( bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
				   && bririlin.common.cfg.Config.UNITY_EDITOR == false )
				{
					// 初期化
					AdMobView.CallStatic( "removeAdMobView" );
					// 多数genetreされるのを防ぐため
					if( obj != null )
						obj.Dispose();
					obj = null;
				}
			}, true );
		}

		/// <summary>
		/// AdMobView動作開始
		/// </summary>
		static public void Start(AndroidJavaObject obj)
		{
			app_.RunOnUiThread( delegate()
			{
				// Androidプラグインのときのみ有効（バナー広告）
				if( bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
				   && bririlin.common.cfg.Config.UNITY_EDITOR == false )
				{
					obj.Call( "start" );
				}
			}, true );
		}
		
		/// <summary>
		/// 起動状態
		/// </summary>
		static public bool IsStart(AndroidJavaObject obj)
		{
			// When already on the UI thread, the check runs directly instead of being handed to
			// RunOnUiThread.
			if( app_.CheckUiThread() )
				return _isStart( obj );
			return( bool )app_.RunOnUiThread( delegate()
			{
				return _isStart( obj );
			}, true );
		}
		static bool _isStart(AndroidJavaObject obj)
		{
			// The && chain stops before obj.Call, so off Android the result is false without
			// touching obj.
			return bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
				&& bririlin.common.cfg.Config.UNITY_EDITOR == false
				&& obj.Call< bool >( "isStart" );
		}

		/// <summary>
		/// ロード状態
		/// </summary>
		static public bool IsLoad(AndroidJavaObject obj)
		{
			if( app_.CheckUiThread() )
				return _isLoad( obj );
			return( bool )app_.RunOnUiThread( delegate()
			{
				return _isLoad( obj );
			}, true );
		}
		static bool _isLoad(AndroidJavaObject obj)
		{
			return bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
				&& bririlin.common.cfg.Config.UNITY_EDITOR == false
				&& obj.Call< bool >( "isLoad" );
		}
		
//ここからインタースティシャル広告
		/// <summary>
		/// Loads the interstitial ad.
		/// </summary>
		/// <param name='adUnitId'>
		/// Ad unit identifier.
		/// </param>
		static internal AndroidJavaObject LoadInterstitialAd( string adUnitId )
		{
			if( bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
				&& bririlin.common.cfg.Config.UNITY_EDITOR == false )
			{
				return ( AndroidJavaObject )app_.RunOnUiThread( delegate()
				{
					try
					{
						// Any exception from the Java call is caught, so null means either a
						// failed start or a non-Android build.
						return Interstitial.CallStatic< AndroidJavaObject >( "startInterstitialAd", adUnitId );
					}
					catch( Exception )
					{
						return null;
					}
				}, true );
			}
			return null;
		}

		/// <summary>
		/// Returns the Java getState value on Android; -1 marks an unknown state everywhere else.
		/// </summary>
		static internal int GetInterstitialAdState( AndroidJavaObject obj )
		{
			if( bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
				&& bririlin.common.cfg.Config.UNITY_EDITOR == false )
			{
				return ( int )app_.RunOnUiThread( delegate()
				{
					return obj.Call< int >( "getState" ); 
				}, true );
			}
			// 未知のステータス
			return -1;
		}

		static internal void ShowInterstitialAd( AndroidJavaObject obj )
		{
			// Off Android this does nothing, so obj may be null there without harm.
			if( bririlin.common.cfg.Config.APPLI_TYPE == bririlin.common.cfg.Config.APPLITYPE_ANDROID
				&& bririlin.common.cfg.Config.UNITY_EDITOR == false )
			{
				app_.RunOnUiThread( delegate()
				{
					obj.Call( "show" );
				}, true );
			}
		}
	}
}
