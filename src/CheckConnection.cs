using UnityEngine;

public static class CheckConnection {

//Metodo local que checa la conexion a internet
public static bool CheckForInternetConnection()
{
	try
	{
    using (System.Net.WebClient client = new System.Net.WebClient())
		using (System.IO.Stream stream = client.OpenRead("http://www.google.com"))
		{
			return true;
		}
	}
	catch (System.Exception er )
	{
    Debug.Log ("Error: " + er);
		return false;
	}
}

}//fin de la clase
