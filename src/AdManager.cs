using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;

public class AdManager : Singletone<AdManager> {

	//PRO VERSION: cualquier llamada a la publicidad, carga de publicidad o reconfiguración de la publi no hara nada
	[Header("Version PRO")]
	public bool PRO_VERSION;

	//Primero declaramos todas las claves para guardar en el disco.
	#region Declaraciones de claves para guardar en disco
	private const string KEY_Version						= "K_version";
	/// <summary>
	/// Renaming any of these keys orphans values already saved on the device, and the loads in init
	/// then fall back to their defaults.
	/// </summary>
	private const string KEY_Tiempo_Interstitial			= "K_tiempo_interstitial";
	private const string KEY_POR_ADMOB_BANNER				= "K_por_admob_banner";
	private const string KEY_POR_ADMOB_INTERSTITIAL			= "K_por_admob_interstitial";
	private const string KEY_POR_STARTAPP_BANNER			= "K_por_startapp_banner";
	private const string KEY_POR_STARTAPP_INTERSTITIAL		= "K_por_startapp_interstitial";
	private const string KEY_POR_FACEBOOKADS_BANNER			= "K_por_facebookads_banner";
	private const string KEY_POR_FACEBOOKADS_INTERSTITIAL	= "K_por_facebookads_interstitial";
	private const string KEY_POR_UNITYADS_INTERSTITIAL		= "K_por_unityads_interstitial";
	private const string KEY_POR_ALTIVADS_BANNER			= "K_por_altivads_banner";
	private const string KEY_POR_ALTIVADS_INTERSTITIAL		= "K_por_altivads_interstitial";
	private const string KEY_POR_PLAYTEM_INTERSTITIAL		= "K_por_playtem_interstitial";
	private const string KEY_ADMOB_BANNER					= "K_admob_banner";
	private const string KEY_ADMOB_INTERSTITIAL				= "K_admob_interstitial";
	private const string KEY_STARTAPP_DEVELOPER				= "K_startapp_developer";
	private const string KEY_STARTAPP_APP					= "K_startapp_app";
	private const string KEY_FACEBOOKADS_BANNER				= "K_facebookads_banner";
	private const string KEY_FACEBOOKADS_INTERSTITIAL		= "K_facebookads_interstitial";
	private const string KEY_FACEBOOKADS_NATIVE				= "K_facebookads_native";
	private const string KEY_UNITYADS_GAMEID				= "K_unityads_gameid";
	private const string KEY_ALTIVADS_BANNER_IMG			= "K_altivads_banner_img";
	private const string KEY_ALTIVADS_BANNER_TARGET 		= "K_altivads_banner_target";
	private const string KEY_ALTIVADS_INTERSTITIAL_IMG 		= "K_altivads_interstitial_img";
	private const string KEY_ALTIVADS_INTERSTITIAL_TARGET 	= "K_altivads_interstitial_target";
	private const string KEY_PLAYTEM_APIKEY					= "K_playtem_apikey";
	#endregion //Declaraciones de claves para guardar en disco

	//Tenemos que declarar la variables donde guardar la info en memoria.
	#region Declaraciones de variables en memoria RAM
	/*Version, tiempo entre interstitial y porcentajes*/
	[Header("Version")]
	public int VERSION = 1;
	[Header("Tiempo entre anuncios")]
	public int interstitial_time = 20; //Segundos de separación entre interstitials
	[Header("Porcentajes de banners:")]
	public int Porcentaje_Admob_Banner;
	public int Porcentaje_StartApp_Banner;
	public int Porcentaje_FacebookAds_Banner;
	public int Porcentaje_AltivAds_Banner;
	[Header("Porcentajes de interstitials:")]
	public int Porcentaje_Admob_Interstitial;
	public int Porcentaje_StartApp_Interstitial;
	public int Porcentaje_FacebookAds_Interstitial;
	public int Porcentaje_AltivAds_Interstitial;
	public int Porcentaje_Playtem_Interstitial;
	public int Porcentaje_UnityAds_Interstitial;
	//Codigos de Admob
	[Header("Codigos Admob")]
	public string Admob_Banner;
	public string Admob_Interstitial;
	//Codigos de StartApp
	[Header("StartApp")]
	public string StartApp_DeveloperID;
	public string StartApp_ApplicationID;
	//Codigos de FacebookAds
	[Header("FacebookAds")]
	public string FacebookAds_Banner;
	public string FacebookAds_Interstitial;
	public string FacebookAds_Native;
	//Codigos de UnityAds
	[Header("UnityAds")]
	public string UnityAds_GameID;
	//Codigos PriledexAds
	[Header("AltivAds")]
	public string AltivAds_Banner_Img;
	public string AltivAds_Banner_Target;
	public string AltivAds_Interstitial_Img;
	public string AltivAds_Interstitial_Target;
	//Codigos de Playtem
	[Header("Playtem")]
	public string Playtem_ApiKey;
	/*Banderas para declarar si las diferentes plataformas de 
	 * publicidad han cargado un anuncio*/
	[Header("Who is ready?")]
	public bool noBanner = false; //Todos tienen 0 en las probabilidades de banners
	public bool admob_is_ready;
	public bool startapp_is_ready;
	public bool facebookads_is_ready;
	public bool altivads_is_ready;
	public bool playtem_is_ready;

	/*Banderas de disponibilidad de anuncios para la cascada*/
	public bool is_admob_avaible;
	public bool is_startapp_avaible;
	public bool is_facebookads_avible;
	public bool is_playtem_avaible;

	/*Otras de acceso directo a los gameobjects de publicidad y 
	 * a sus correspondientes scripts*/
	[Header("Gameobjects de publicidad")]
	public GameObject Admob;
	public Admob_customScript admobCS;
	public GameObject StartApp;
	public GameObject FacebookAds;
	public FacebookAdsCustomScript facebookCS;
	public GameObject AltivAds;
	public PriledexAdsCustomScript altivadsCS;
	public GameObject PlaytemObj;
	#endregion //Declaraciones de variables en memoria RAM

	//Invocamos el evento para escuchar el callback de reproducción de videos
	public delegate void VideoEnd();
	/// <summary>
	/// The event is static, so handlers stay attached across scene loads until removed. It is
	/// raised for finished, skipped and failed videos alike.
	/// </summary>
	public static event VideoEnd OnVideoEnd;

	private int contador_interstitial = 0;


	private void Awake () {
		// Keeps the manager, its loaded settings and the interstitial counter alive across scene
		// loads.
		DontDestroyOnLoad(gameObject);
	}

	// Use this for initialization
	void Start () {
		init();
	}

	void init() {
		//Si está en PRO no se hace ninguna inicializacion de publicidad
		if(PRO_VERSION) return;
		//Cargamos las variables guardadas en disco a memoria ram
		PlayerPrefs.SetFloat(key_tiempo, Time.time);
		// VERSION defaults to 1 when nothing was saved. The shares and codes below default to 0 or
		// an empty string, so no network has a share until settings arrive.
		VERSION								= 	PlayerPrefs.GetInt(KEY_Version,1);
		// Until set_tiempo_interstitial stores a value, the Inspector value (20) is kept.
		interstitial_time 					= 	PlayerPrefs.GetInt(KEY_Tiempo_Interstitial, interstitial_time);
		Porcentaje_Admob_Banner 			= 	PlayerPrefs.GetInt(KEY_POR_ADMOB_BANNER);
		Porcentaje_Admob_Interstitial			= 	PlayerPrefs.GetInt(KEY_POR_ADMOB_INTERSTITIAL);
		Porcentaje_StartApp_Banner 			= 	PlayerPrefs.GetInt(KEY_POR_STARTAPP_BANNER);
		Porcentaje_StartApp_Interstitial		= 	PlayerPrefs.GetInt(KEY_POR_STARTAPP_INTERSTITIAL);
		Porcentaje_FacebookAds_Banner 		= 	PlayerPrefs.GetInt(KEY_POR_FACEBOOKADS_BANNER);
		Porcentaje_FacebookAds_Interstitial 	= 	PlayerPrefs.GetInt(KEY_POR_FACEBOOKADS_INTERSTITIAL);
		Porcentaje_UnityAds_Interstitial		= 	PlayerPrefs.GetInt(KEY_POR_UNITYADS_INTERSTITIAL);
		Porcentaje_AltivAds_Banner			= 	PlayerPrefs.GetInt(KEY_POR_ALTIVADS_BANNER);
		Porcentaje_AltivAds_Interstitial		= 	PlayerPrefs.GetInt(KEY_POR_ALTIVADS_INTERSTITIAL);
		Porcentaje_Playtem_Interstitial		= 	PlayerPrefs.GetInt(KEY_POR_PLAYTEM_INTERSTITIAL);
		/*Si el porcentaje de todos los banners es cero, marcamos en la bandera que 
		 * noBanner es cierto*/
		if(Porcentaje_Admob_Banner == 0 && 
			Porcentaje_AltivAds_Banner == 0 && 
			Porcentaje_FacebookAds_Banner == 0 && 
			Porcentaje_StartApp_Banner == 0) {
			// This is set only here and is never cleared in this class. A later nonzero banner
			// share from a setter leaves it true until the next init.
			noBanner = true;
		}
		//Codigo de Ad Units 
		Admob_Banner 							= 	PlayerPrefs.GetString(KEY_ADMOB_BANNER);
		Admob_Interstitial 						=	PlayerPrefs.GetString(KEY_ADMOB_INTERSTITIAL);
		StartApp_DeveloperID					= 	PlayerPrefs.GetString(KEY_STARTAPP_DEVELOPER);
		StartApp_ApplicationID					= 	PlayerPrefs.GetString(KEY_STARTAPP_APP);
		FacebookAds_Banner 						= 	PlayerPrefs.GetString(KEY_FACEBOOKADS_BANNER);
		FacebookAds_Interstitial 				= 	PlayerPrefs.GetString(KEY_FACEBOOKADS_INTERSTITIAL);
		FacebookAds_Native						= 	PlayerPrefs.GetString(KEY_FACEBOOKADS_NATIVE);
		UnityAds_GameID							= 	PlayerPrefs.GetString(KEY_UNITYADS_GAMEID);
		AltivAds_Banner_Img						=	PlayerPrefs.GetString(KEY_ALTIVADS_BANNER_IMG);
		AltivAds_Banner_Target					=	PlayerPrefs.GetString(KEY_ALTIVADS_BANNER_TARGET);
		AltivAds_Interstitial_Img				=	PlayerPrefs.GetString(KEY_ALTIVADS_INTERSTITIAL_IMG);
		AltivAds_Interstitial_Target			=	PlayerPrefs.GetString(KEY_ALTIVADS_INTERSTITIAL_TARGET);
		Playtem_ApiKey							=	PlayerPrefs.GetString(KEY_PLAYTEM_APIKEY);	
	}


	/*Por cada red de publicidad se declara un objeto de esta 
	 * clase. En la clase guardamos la red de publicidad y el 
	 * porcentaje*/
	public class AdGroup{
		public enum providers
		{
			Admob,
			StartApp,
			Facebook,
			Playtem,
			PriledexAds
		}
		public providers provider;
		public int percentage;
		public AdGroup(providers newProvider, int newPercentage){
			provider = newProvider;
			percentage = newPercentage;
		}
	}
	//Esta será la lista donde guardemos los grupos de publicidad ordenados.
	public List<AdGroup> AdList;
	/*Comparador entre los diferentes grupos de publicidad para 
	 * poder ordenarlos*/
	public class TheComparatorMan : IComparer<AdGroup>
	{
		int IComparer<AdGroup>.Compare(AdGroup ag1, AdGroup ag2)
		{
			// A higher share sorts first (returns -1), so shares 30, 50, 20 become 50, 30, 20.
			// List.Sort is not stable, so networks with equal shares may come out in any order.
			if(ag1.percentage > ag2.percentage)
				return -1;

			if(ag1.percentage < ag2.percentage)
				return 1;

			else
				return 0;
		}
		public static IComparer<AdGroup> sortAdGroups()
		{
			return new TheComparatorMan();
		}
	}
		

	/*Compara entre todos los grupos de publicidad y los ordena 
	 * de mayor probabilidad a menor*/
	public void OrderTheList() {
		AdList.Sort(TheComparatorMan.sortAdGroups());
	}

	public void FillInterstitialList() {
		// A fresh list is built on every call, and each AdGroup copies the share at this moment.
		// Setter changes therefore reach the cascade only after this runs again. Unity Ads is left
		// out because video is chosen by the counter in mostrar_interstitial.
		AdList = new List<AdGroup>();
		AdList.Add(new AdGroup(AdGroup.providers.Admob, Porcentaje_Admob_Interstitial));
		AdList.Add(new AdGroup(AdGroup.providers.PriledexAds, Porcentaje_AltivAds_Interstitial));
		AdList.Add(new AdGroup(AdGroup.providers.Facebook, Porcentaje_FacebookAds_Interstitial));
		AdList.Add(new AdGroup(AdGroup.providers.Playtem, Porcentaje_Playtem_Interstitial));
		AdList.Add(new AdGroup(AdGroup.providers.StartApp, Porcentaje_StartApp_Interstitial));
		
		OrderTheList();
	}


	public void HideBanner() {
		// This uses the same comparisons as ShowBanner, so it acts on the network ShowBanner
		// chose. If a share changes between the two calls, a different network is targeted.
		if(Porcentaje_Admob_Banner >= Porcentaje_FacebookAds_Banner &&
			Porcentaje_Admob_Banner >= Porcentaje_StartApp_Banner &&
			Porcentaje_Admob_Banner >= Porcentaje_AltivAds_Banner) {
			admobCS.load_banner = false;
		}
		if(Singletone<AdManager>.instance.Porcentaje_StartApp_Banner >
			Singletone<AdManager>.instance.Porcentaje_Admob_Banner && 
			Singletone<AdManager>.instance.Porcentaje_StartApp_Banner >
			Singletone<AdManager>.instance.Porcentaje_FacebookAds_Banner &&
			Singletone<AdManager>.instance.Porcentaje_StartApp_Banner > 
			Singletone<AdManager>.instance.Porcentaje_AltivAds_Banner) {
			Singletone<StartAppManager>.instance.removeBanner();
		}
		if(Porcentaje_FacebookAds_Banner > Porcentaje_Admob_Banner &&
				Porcentaje_FacebookAds_Banner > Porcentaje_StartApp_Banner &&
				Porcentaje_FacebookAds_Banner > Porcentaje_AltivAds_Banner) {
				facebookCS.DestroyBanner();
			}
		if(Porcentaje_AltivAds_Banner > Porcentaje_Admob_Banner &&
			Porcentaje_AltivAds_Banner > Porcentaje_StartApp_Banner &&
			Porcentaje_AltivAds_Banner > Porcentaje_FacebookAds_Banner) {
			altivadsCS.HideBanner();
		}
	}

	public void ShowBanner() {
		// Admob compares with >= and the rest with >, so Admob wins every tie for the top share
		// and is picked even when all four shares are 0. If two other networks tie above Admob
		// (Admob 10, Facebook 40, StartApp 40), none of the four branches matches.
		if(Porcentaje_Admob_Banner >= Porcentaje_FacebookAds_Banner &&
			Porcentaje_Admob_Banner >= Porcentaje_StartApp_Banner &&
			Porcentaje_Admob_Banner >= Porcentaje_AltivAds_Banner) {
			admobCS.load_banner = true;
		}
		if(Porcentaje_StartApp_Banner > Porcentaje_Admob_Banner &&
			Porcentaje_StartApp_Banner > Porcentaje_FacebookAds_Banner &&
			Porcentaje_StartApp_Banner > Porcentaje_AltivAds_Banner) {
			Singletone<StartAppManager>.instance.createBanner();
		}
		if(Porcentaje_FacebookAds_Banner > Porcentaje_Admob_Banner &&
			Porcentaje_FacebookAds_Banner > Porcentaje_StartApp_Banner &&
			Porcentaje_FacebookAds_Banner > Porcentaje_AltivAds_Banner) {
			facebookCS.LoadBanner();
		}
		if(Porcentaje_AltivAds_Banner > Porcentaje_Admob_Banner &&
			Porcentaje_AltivAds_Banner > Porcentaje_StartApp_Banner &&
			Porcentaje_AltivAds_Banner > Porcentaje_FacebookAds_Banner) {
			altivadsCS.ShowBanner();
		}
		
	}



	/// <summary>
	/// Requires AdList to have been built by FillInterstitialList, which activar_publi runs; before
	/// that AdList is null. With ignoreVideo false, a ready Unity video is preferred over any
	/// interstitial.
	/// </summary>
	void Cascade(bool ignoreVideo = false) {
		//next: siguiente publicidad
		if(is_video_available() && !ignoreVideo) {
			mostrar_video();
		}
		else {
			//aqui hay que mostrar el interstitial según la lista actualizada
			bool ad_fired = false;
			// Walks the list from the highest share and moves to the next entry when a network
			// reports itself unavailable.
			int indice = 0;
			do {
				switch(AdList[indice].provider) {
					case AdGroup.providers.Admob:
						if(is_admob_avaible){
							Analytics.ReportEvent ("InterstitialAds", "Admob");
							GoogleMobileAd.ShowInterstitialAd();
							ad_fired = true;
						}else
							indice++;
					break;
					case AdGroup.providers.PriledexAds:
						Analytics.ReportEvent ("InterstitialAds", "AltivAds");
						altivadsCS.ShowInterstitial();
						ad_fired = true;
					break;
					case AdGroup.providers.Facebook:
						if(is_facebookads_avible){
							Analytics.ReportEvent ("InterstitialAds", "Facebook");
							facebookCS.AntePreLoadAd();
							facebookCS.ShowInterstitial();
							ad_fired = true;
						}else
							indice++;
					break;
					case AdGroup.providers.Playtem:
						if(is_playtem_avaible) {
							Analytics.ReportEvent ("InterstitialAds", "Playtem");
							ad_fired = true;
						}else
							indice++;
					break;
					case AdGroup.providers.StartApp:
						if(is_startapp_avaible){
							Analytics.ReportEvent ("InterstitialAds", "StartApp");
							Singletone<StartAppManager>.instance.mostrarAD();
							ad_fired = true;
						}else
							indice++;
					break;
				}
			} while(!ad_fired || indice >= AdList.Count);
		}
		print ("Cascada");
	}

	public void mostrar_video_endgame() {
		//Si está en PRO no se mostrara ninguna publicidad
		if(PRO_VERSION) return;
		// Goes straight to Cascade, skipping the time gate and the counter of
		// mostrar_interstitial, so a video is tried first on every call.
		Cascade();
		print ("Video end game");
	}

	string key_tiempo = "K_tiempo";
	//Enviar el String
	public void mostrar_interstitial() {
		//Si está en PRO no se mostrara ninguna publicidad
		if(PRO_VERSION) return;
		// no menos de interstitial_time segundos entre interstitials
		if((Time.time - PlayerPrefs.GetFloat(key_tiempo, 0)) < interstitial_time)
			return;

		//Actualizamos contador y el tiempo
		PlayerPrefs.SetFloat(key_tiempo, Time.time);
		// The counter advances only for calls that pass the PRO check and the time gate, so the
		// video period below counts ad opportunities, not raw calls.
		contador_interstitial++;

		/*Comprobamos si ha correspondido mostrar el video. En el debug muestra el
		 * video y solo muestra el interstitial de porcentaje*/
		if(Porcentaje_UnityAds_Interstitial > 0 && contador_interstitial % Porcentaje_UnityAds_Interstitial == 0 && Advertisement.isReady()) {
			// Porcentaje_UnityAds_Interstitial acts as a period here, not a share. With 3, the
			// 3rd, 6th and 9th counted calls try a Unity video. The > 0 guard is required because
			// modulo by zero throws DivideByZeroException; with 0, this path never picks a video.
			mostrar_video();
		}// Admob va primero
		else if(admob_is_ready && 
				Porcentaje_Admob_Interstitial >= Porcentaje_StartApp_Interstitial && 
				Porcentaje_Admob_Interstitial >= Porcentaje_FacebookAds_Interstitial &&
				Porcentaje_Admob_Interstitial >= Porcentaje_AltivAds_Interstitial &&
				Porcentaje_Admob_Interstitial >= Porcentaje_Playtem_Interstitial) {
			// The avaible flag decides between showing and falling back. ignoreVideo is true
			// because the counter check above already took the video chance.
			if(is_admob_avaible){
				Analytics.ReportEvent ("InterstitialAds", "Admob");
				GoogleMobileAd.ShowInterstitialAd();
			}else
				Cascade(ignoreVideo: true);
		}
		// StartApp va segundo
		else if(startapp_is_ready && 
				Porcentaje_StartApp_Interstitial > Porcentaje_FacebookAds_Interstitial &&
				Porcentaje_StartApp_Interstitial > Porcentaje_Admob_Interstitial &&
				Porcentaje_StartApp_Interstitial > Porcentaje_AltivAds_Interstitial &&
				Porcentaje_StartApp_Interstitial > Porcentaje_Playtem_Interstitial) {
			if(is_startapp_avaible){
				Analytics.ReportEvent ("InterstitialAds", "StartApp");
				Singletone<StartAppManager>.instance.mostrarAD();
			}else
				Cascade(ignoreVideo: true);
		}
		// FacebookAds va tercero
		else if(facebookads_is_ready &&
				Porcentaje_FacebookAds_Interstitial > Porcentaje_Admob_Interstitial &&
				Porcentaje_FacebookAds_Interstitial > Porcentaje_StartApp_Interstitial &&
				Porcentaje_FacebookAds_Interstitial > Porcentaje_AltivAds_Interstitial &&
				Porcentaje_FacebookAds_Interstitial > Porcentaje_Playtem_Interstitial) {
			if(is_facebookads_avible){
				Analytics.ReportEvent ("InterstitialAds", "Facebook");
				facebookCS.AntePreLoadAd();
				facebookCS.ShowInterstitial();
			}else
				Cascade(ignoreVideo: true);
		} else if(playtem_is_ready &&
				Porcentaje_Playtem_Interstitial > Porcentaje_Admob_Interstitial &&
				Porcentaje_Playtem_Interstitial > Porcentaje_StartApp_Interstitial &&
				Porcentaje_Playtem_Interstitial > Porcentaje_FacebookAds_Interstitial &&
				Porcentaje_Playtem_Interstitial > Porcentaje_AltivAds_Interstitial) {
			if(is_playtem_avaible) {
				Analytics.ReportEvent ("InterstitialAds", "Playtem");
			}else
				Cascade(ignoreVideo: true);

		} else if(altivads_is_ready &&
				Porcentaje_AltivAds_Interstitial > Porcentaje_Admob_Interstitial &&
				Porcentaje_AltivAds_Interstitial > Porcentaje_StartApp_Interstitial &&
				Porcentaje_AltivAds_Interstitial > Porcentaje_FacebookAds_Interstitial &&
				Porcentaje_AltivAds_Interstitial > Porcentaje_Playtem_Interstitial) {
			Analytics.ReportEvent ("InterstitialAds", "AltivAds");
			altivadsCS.ShowInterstitial();
		} else {
			//Si nadie ha cargado. Intentamos en cascada
			Cascade(ignoreVideo: true);
		}
	}





	/*MODO VIDEOS UNITY ADS*/
	//Comprueba si unity tiene video disponible para mostrar
	public bool is_video_available() {
		return Advertisement.isReady();
	}

	/// <summary>
	/// With showStaticIfNotReady, an unready video falls back to mostrar_interstitial, which still
	/// applies its time gate. That call reaches mostrar_video without the flag and only when a
	/// video is ready, so the two cannot loop.
	/// </summary>
	public void mostrar_video (bool showStaticIfNotReady = false) {
		//Si está en PRO no se carga ni se muestra video
		if(PRO_VERSION) return;
		//Si se tiene un video disponible...
		if(Advertisement.isReady()) {
			Analytics.ReportEvent("InterstitialAds", "UnityAds");
			//Lo muestra, pausando audios (ShowOptions) y pidiendo callbacks (Action)
			ShowOptions options = new ShowOptions();
			options.pause = true; // Pausar el juego y los audios
			// Each result sets videoResult before raising OnVideoEnd, so handlers can call
			// get_video_state to tell Finished from Skipped or Failed. A reward belongs only to
			// Finished.
			options.resultCallback = result => {
				switch (result) {
				case ShowResult.Finished:
					/*Si terminó, se actualiza su estado y se 
					 * invoca el evento OnVideoEnd*/
					videoResult = ShowResult.Finished;
					if(OnVideoEnd != null) OnVideoEnd();
					break;
				case ShowResult.Failed:
					/*Si falló se hace los mismo arriba*/
					videoResult = ShowResult.Failed;
					if(OnVideoEnd != null) OnVideoEnd();
					break;
				case ShowResult.Skipped:
					/*Si se saltó se hace los mismo arriba*/
					videoResult = ShowResult.Skipped;
					if(OnVideoEnd != null) OnVideoEnd();
					break;
				}
			};
			//Mostramos el video
			Advertisement.Show(null, options);
		}else
			if(showStaticIfNotReady) 
				mostrar_interstitial();
	}
	//Esta variable se actualiza cuando finaliza la reproduccion en el callback
	private ShowResult videoResult;
	//Función para conocer el estado de la reprodución de un video (ya sea fallo, skip o exito)
	public ShowResult get_video_state() {
		return videoResult;
	}


	/*Funciones de asignación de parámetros desde el AssetBundle*/
	public void set_version (int v) {
		//Guardamos la version en el disco
		PlayerPrefs.SetInt(KEY_Version, v);

		// PlayerPrefs is written without calling Save, so the value reaches disk when Unity
		// flushes it, normally on quit. The same holds for every setter below.
		Singletone<AssetLoader>.instance.mensajes ("Asignando version de publicidad: " + v);
		//Actualizamos la variable en ram
		VERSION = v;    
	}

	public void set_tiempo_interstitial (string t) {
		//Guardamos el tiempo en el disco
		PlayerPrefs.SetInt(KEY_Tiempo_Interstitial, System.Convert.ToInt32(t));
		Singletone<AssetLoader>.instance.mensajes ("Asignando tiempo entre interstitials: " + t);
		//Actualizamos la variable en ram
		interstitial_time = System.Convert.ToInt32(t);    
	}

	//Seteamos porcentaje de banner Admob
	public void set_por_admob_banner (string s) {
		//Guardamos en disco
		PlayerPrefs.SetInt(KEY_POR_ADMOB_BANNER, System.Convert.ToInt32(s));
		//Actualizamos en ram
		Singletone<AssetLoader>.instance.mensajes ("Asignando porcentaje del banner de Admob: " + s);
		// A banner share set here does not recompute noBanner. It takes effect at the next
		// ShowBanner, HideBanner or activar_publi.
		Porcentaje_Admob_Banner = System.Convert.ToInt32(s);
	}
	//Seteamos porcentaje de banner StartApp
	public void set_por_startapp_banner (string s) {
		//Guardamos en disco
		PlayerPrefs.SetInt(KEY_POR_STARTAPP_BANNER, System.Convert.ToInt32(s));
		//Actualizamos en ram
		Singletone<AssetLoader>.instance.mensajes ("Asignando porcentaje del banner de StartApp: " + s);
		Porcentaje_StartApp_Banner = System.Convert.ToInt32(s);
	}
	//Seteamos porcentaje de banner FacebookAds
	public void set_por_facebookads_banner (string s) {
		//Guardamos en disco
		PlayerPrefs.SetInt(KEY_POR_FACEBOOKADS_BANNER, System.Convert.ToInt32(s));
		//Actualizamos en ram
		Singletone<AssetLoader>.instance.mensajes ("Asignando porcentaje del banner de FacebookAds: " + s);
		Porcentaje_FacebookAds_Banner = System.Convert.ToInt32(s);
	}


	//Seteamos porcentaje de interstitial Admob
	public void set_por_admob_interstitial (string s) {
		//Guardamos en disco
		PlayerPrefs.SetInt(KEY_POR_ADMOB_INTERSTITIAL, System.Convert.ToInt32(s));
		//Actualizamos en ram
		Singletone<AssetLoader>.instance.mensajes ("Asignando porcentaje del interstitial de Admob: " + s);
		// mostrar_interstitial reads this field directly, so the new share applies there at once.
		// The cascade order keeps the old value until FillInterstitialList runs.
		Porcentaje_Admob_Interstitial = System.Convert.ToInt32(s);
	}
	//Seteamos porcentaje de interstitial StartApp
	public void set_por_startapp_interstitial (string s) {
		//Guardamos en disco
		PlayerPrefs.SetInt(KEY_POR_STARTAPP_INTERSTITIAL, System.Convert.ToInt32(s));
		//Actualizamos en ram
		Singletone<AssetLoader>.instance.mensajes ("Asignando porcentaje del interstitial de StartApp: " + s);
		Porcentaje_StartApp_Interstitial = System.Convert.ToInt32(s);
	}
	//Seteamos porcentaje de interstitial FacebookAds
	public void set_por_facebookads_interstitial (string s) {
		//Guardamos en disco
		PlayerPrefs.SetInt(KEY_POR_FACEBOOKADS_INTERSTITIAL, System.Convert.ToInt32(s));
		//Actualizamos en ram
		Singletone<AssetLoader>.instance.mensajes ("Asignando porcentaje del interstitial de FacebookAds: " + s);
		Porcentaje_FacebookAds_Interstitial = System.Convert.ToInt32(s);
	}


	//Seteamos porcentaje de interstitial UnityAds
	public void set_por_unityads_interstitial (string s) {
		//Guardamos en disco
		PlayerPrefs.SetInt(KEY_POR_UNITYADS_INTERSTITIAL, System.Convert.ToInt32(s));
		//Actualizamos en ram
		Singletone<AssetLoader>.instance.mensajes ("Asignando porcentaje del interstitial de Unity Ads: " + s);
		// The counter is not reset. The next video comes on the first counted call whose running
		// count divides evenly by the new period.
		Porcentaje_UnityAds_Interstitial = System.Convert.ToInt32(s);
	}

	//Seteamos porcentaje de banner AltivAds
	public void set_por_altivads_banner (string s) {
		//Guardamos en disco
		PlayerPrefs.SetInt(KEY_POR_ALTIVADS_BANNER, System.Convert.ToInt32(s));
		//Actualizamos en ram
		Singletone<AssetLoader>.instance.mensajes ("Asignando porcentaje del banner de AltivAds: " + s);
		Porcentaje_AltivAds_Banner = System.Convert.ToInt32(s);
	}


	//Seteamos porcentaje de interstitial AltivAds
	public void set_por_altivads_interstitial (string s) {
		//Guardamos en disco
		PlayerPrefs.SetInt(KEY_POR_ALTIVADS_INTERSTITIAL, System.Convert.ToInt32(s));
		//Actualizamos en ram
		Singletone<AssetLoader>.instance.mensajes ("Asignando porcentaje del interstitial de AltivAds: " + s);
		Porcentaje_AltivAds_Interstitial = System.Convert.ToInt32(s);
	}

	//Seteamos porcentaje de interstitial Playtem
	public void set_por_playtem_interstitial (string s) {
		//Guardamos en disco
		PlayerPrefs.SetInt(KEY_POR_PLAYTEM_INTERSTITIAL, System.Convert.ToInt32(s));
		//Actualizamos en ram
		Singletone<AssetLoader>.instance.mensajes ("Asignado porcentaje del interstitial de Playtem: " + s);
		Porcentaje_Playtem_Interstitial = System.Convert.ToInt32(s);
	}

	//Seteamos Ad Unit de Admob banner
	public void set_admob_banner (string s) {
		//Guardamos en disco
		PlayerPrefs.SetString(KEY_ADMOB_BANNER, s);
		if(Singletone<AssetLoader>.instance.Debug_messages) 
			print ("Asignando codigo del banner de Admob: " + s);
		//Actualizamos en ram
		Admob_Banner = s;
	}



	//Seteamos Ad Unit de Admob interstitial
	public void set_admob_interstitial (string s) {
		//Guardamos en disco
		PlayerPrefs.SetString(KEY_ADMOB_INTERSTITIAL, s);
		if(Singletone<AssetLoader>.instance.Debug_messages) 
			print ("Asignando codigo del interstitial de Admob: " + s);
		//Actualizamos en ram
		Admob_Interstitial = s;
	}



	//Seteamos StartApp developer 
	public void set_startapp_developer (string s) {
		//Guardamos en disco
		PlayerPrefs.SetString(KEY_STARTAPP_DEVELOPER, s);
		if(Singletone<AssetLoader>.instance.Debug_messages) 
			print ("Asignando codigo de developer de StartApp: " + s);
		//Actualizamos en ram
		StartApp_DeveloperID = s;
	}


	//Seteamos StartApp applicationID
	public void set_startapp_applicationID (string s) {
		//Guardamos en disco
		PlayerPrefs.SetString(KEY_STARTAPP_APP, s);
		if(Singletone<AssetLoader>.instance.Debug_messages) 
			print ("Asignando codigo de application ID de StartApp: " + s);
		//Actualizamos en ram
		StartApp_ApplicationID = s;
	}


	//Seteamos Unity ID 
	public void set_unityAds_gameID (string s) {
		//Guardamos en disco
		PlayerPrefs.SetString(KEY_UNITYADS_GAMEID, s);
		if(Singletone<AssetLoader>.instance.Debug_messages) 
			print ("Asignando codigo de GameID de UnityAds: " + s);
		//Actualizamos en ram
		UnityAds_GameID = s;
	}


	//Seteamos FacebookAds banner
	public void set_facebookAds_banner (string s) {
		//Guardamos en disco
		PlayerPrefs.SetString(KEY_FACEBOOKADS_BANNER, s);
		if(Singletone<AssetLoader>.instance.Debug_messages) 
			print ("Asignando codigo del banner de FacebookAds: " + s);
		//Actualizamos en ram
		FacebookAds_Banner = s;
	}


	//Seteamos FacebookAds interstitial
	public void set_facebookAds_interstitial (string s) {
		//Guardamos en disco
		PlayerPrefs.SetString(KEY_FACEBOOKADS_INTERSTITIAL, s);
		if(Singletone<AssetLoader>.instance.Debug_messages) 
			print ("Asignando codigo del interstitial de FacebookAds: " + s);
		//Actualizamos en ram
		FacebookAds_Interstitial = s;
	}

	//Seteamos FacebookAds native
	public void set_facebookAds_native (string s) {
		//Guardamos en disco
		PlayerPrefs.SetString(KEY_FACEBOOKADS_NATIVE, s);
		if(Singletone<AssetLoader>.instance.Debug_messages) 
			print ("Asignando codigo de los anuncios nativos de FacebookAds: " + s);
		//Actualizamos en ram
		FacebookAds_Native = s;
	}


	//Seteamos PriledexAds banner
	public void set_altivAds_banner_img (string s) {
		//Guardamos en disco
		PlayerPrefs.SetString(KEY_ALTIVADS_BANNER_IMG, s);
		if(Singletone<AssetLoader>.instance.Debug_messages) 
			print ("Asignando url de la imagen del banner de AltivAds: " + s);
		//Actualizamos en ram
		AltivAds_Banner_Img = s;
	}


	public void set_altivAds_banner_target (string s) {
		//Guardamos en disco
		PlayerPrefs.SetString(KEY_ALTIVADS_BANNER_TARGET, s);
		if(Singletone<AssetLoader>.instance.Debug_messages) 
			print ("Asignando url del target del banner de AltivAds: " + s);
		//Actualizamos en ram
		AltivAds_Banner_Target = s;
	}



	//Seteamos PriledexAds interstitial
	public void set_altivAds_interstitial_img (string s) {
		//Guardamos en disco
		PlayerPrefs.SetString(KEY_ALTIVADS_INTERSTITIAL_IMG, s);
		if(Singletone<AssetLoader>.instance.Debug_messages) 
			print ("Asignando url de la imagen del interstitial de AltivAds: " + s);
		//Actualizamos en ram
		AltivAds_Interstitial_Img = s;
	}


	public void set_altivAds_interstitial_target (string s) {
		//Guardamos en disco
		PlayerPrefs.SetString(KEY_ALTIVADS_INTERSTITIAL_TARGET, s);
		if(Singletone<AssetLoader>.instance.Debug_messages) 
			print ("Asignando url del target del interstitial de AltivAds: " + s);
		//Actualizamos en ram
		AltivAds_Interstitial_Target = s;
	}

	//Seteamos la api key de Playtem
	public void set_playtem_apikey(string s) {
		//Guardamos en disco
		PlayerPrefs.SetString(KEY_PLAYTEM_APIKEY, s);
		if(Singletone<AssetLoader>.instance.Debug_messages) 
			print ("Asignando api key de Playtem");
		//Actualizamos en ram
		Playtem_ApiKey = s;
	}










	/*Función llamada por el AssetLoader cuando detecta que 
	 * el usuario ha cambiado el tipo de publicidad en el 
	 * assets.unity3d*/
	public void activar_publi () {
		//Si está en PRO no se configura ninguna publicidad
		if(PRO_VERSION) return;
		configure_admob();
		configure_startapp();
		configure_facebookads();
		configure_unityads();
		configure_altivads();
		configure_playtem();
		FillInterstitialList();
		// Invoke finds the method by name, so renaming precargar_ad silently stops the preload.
		Invoke("precargar_ad", 2);
	}


	/*Funciones*/
	void configure_admob() {


		if(Porcentaje_Admob_Banner >= Porcentaje_FacebookAds_Banner &&
		  Porcentaje_Admob_Banner >= Porcentaje_StartApp_Banner &&
		  Porcentaje_Admob_Banner >= Porcentaje_AltivAds_Banner) {
			// The flag is set in both directions on each activation, so Admob stops loading its
			// banner when it loses the top share.
			admobCS.load_banner = true;
		} else {
			admobCS.load_banner = false;
		}
		Admob.SetActive(true);
	}

	void configure_startapp() {
		StartApp.SetActive(true);
	}

	void configure_facebookads() {
		FacebookAds.SetActive(true);
		if(Porcentaje_FacebookAds_Banner > Porcentaje_Admob_Banner &&
		  Porcentaje_FacebookAds_Banner > Porcentaje_StartApp_Banner &&
		  Porcentaje_FacebookAds_Banner > Porcentaje_AltivAds_Banner) {
			facebookCS.LoadBanner();
		}
	}
	/*Esta funcion configura UnityAds*/
	void configure_unityads() {
		// Initialize uses whatever game ID init loaded or set_unityAds_gameID stored since.
		if(Advertisement.isSupported) { // Si la plataforma es soportada
			//Permite la precarga de videos
			Advertisement.allowPrecache = true;
			//Inicializa servicios con el ID del juego
			Advertisement.Initialize (UnityAds_GameID);
		} else { // Si no saldrá un error en el editor
			Singletone<AssetLoader>.instance.mensajes ("UnityAds: Platform not supported");
		}
	}

	void configure_altivads() {
		AltivAds.SetActive(true);
		if(Porcentaje_AltivAds_Banner > Porcentaje_Admob_Banner &&
			Porcentaje_AltivAds_Banner > Porcentaje_StartApp_Banner &&
			Porcentaje_AltivAds_Banner > Porcentaje_FacebookAds_Banner) {
			altivadsCS.LoadBanner();
		}
	}

	void configure_playtem() {

	}

	void fin_video() {
		Singletone<AssetLoader>.instance.mensajes ("Se acaba de terminar de reproducir un video de UnityAds.");
	}
	//Guarda en cache videos y anuncios estatico
	void precargar_ad() {
		// Admob algo más lento para dejarle carga los banners de Facebook
		GoogleMobileAd.LoadInterstitialAd ();
	}








	public void delete_GO_ads () {
		// Only these three objects are destroyed. After Unity destroys them, the fields compare
		// equal to null under Unity's overloaded equality.
		Destroy (Admob);
		Destroy (StartApp);
		Destroy (FacebookAds);
	}
}
