// Stand-in for the StartApp ad network component: no ad is served; each call is printed.
using System;
using UnityEngine;

public class StartAppManager : MonoBehaviour {
	public void createBanner() { Console.WriteLine("[StartAppManager] createBanner"); }
	public void removeBanner() { Console.WriteLine("[StartAppManager] removeBanner"); }
	public void mostrarAD() { Console.WriteLine("[StartAppManager] mostrarAD"); }
}
