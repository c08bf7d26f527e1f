using UnityEngine;

// Carga la configuración de la publicidad y activa las redes en AdManager.
// Sin paquete de ajustes que descargar, activa la publicidad con los ajustes que AdManager
// ha recuperado del disco.
public class AssetLoader : Singletone<AssetLoader> {

	[Header("Mensajes de depuración")]
	public bool Debug_messages;

	void Start () {
		Singletone<AdManager>.instance.activar_publi();
	}

	public void mensajes (string mensaje) {
		if(Debug_messages) print(mensaje);
	}
}
