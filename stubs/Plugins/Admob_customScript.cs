// Stand-in for the AdMob banner component: it only keeps whether a banner is wanted.
using UnityEngine;

public class Admob_customScript : MonoBehaviour {
	public bool load_banner;
}
