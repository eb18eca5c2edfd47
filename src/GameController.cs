using UnityEngine;
using System.Collections.Generic; 

/// <summary>
/// Holds shared scene helpers: it resets every saved game value for a new game, returns to the menu
/// scene, appends or removes Vector2 entries in arrays stored through PlayerPrefsX, and plays the
/// button sound. The two list helpers read the whole stored array, change it as a List and write
/// the whole array back.
/// </summary>
public class GameController : MonoBehaviour {
	private static GameController gameController;
	public AudioClip somBotao;
	
	public static GameController Instance(){
		if (!gameController){
			gameController = FindObjectOfType(typeof (GameController)) as GameController;
			if (!gameController)
				Debug.LogError ("There needs to be one active GameController script on a GameObject in your scene.");
		}
		
		return gameController;
	}
	
	/// <summary>
	/// It writes empty position arrays and the starting value for each saved key, then calls
	/// PlayerPrefs.Save once for the whole reset; setting the tutorial flag to 0 makes
	/// ControleTutorial show its messages again.
	/// </summary>
	public void limparPlayerPrefs(){
		PlayerPrefsX.SetVector2Array(ControleHospital.PLAYER_PREF_POSICAO_HOSPITAIS, new Vector2[0]);
		PlayerPrefsX.SetVector2Array(ControleBaldio.PLAYER_PREF_TERRENOS_BALDIOS, new Vector2[0]);
		PlayerPrefsX.SetVector3Array(ControleFocos.PLAYER_PREF_POSICAO_FOCOS, new Vector3[0]);
		PlayerPrefsX.SetVector3Array(ControleMosquito.PLAYER_PREF_POSICAO_MOSQUITO, new Vector3[0]);
		PlayerPrefsX.SetVector3Array(ControleEnfermos.PLAYER_PREF_POSICAO_ENFERMOS, new Vector3[0]);
		PlayerPrefs.SetInt(Mapa.QTDE_QUADRAS, Mapa.QTDE_INICIAL_QUADRAS);
		PlayerPrefs.SetFloat(ControleTempo.PLAYER_PREF_TEMPO_JOGADO, 0f);
		PlayerPrefs.SetInt(ControleDinheiro.PLAYER_PREF_DINHEIRO, ControleDinheiro.granaInicial);
		PlayerPrefs.SetInt(ControleTutorial.PLAYER_PREFS_TUTORIAL, 0);
		PlayerPrefs.SetInt(ControleTelevisao.PLAYER_PREF_TELEVISAO, 0);
		PlayerPrefs.SetInt(ControleTelevisao.PLAYER_PREF_COOLDOWN_TELEVISAO, 0);
		PlayerPrefs.SetInt(ControleFolheto.PLAYER_PREF_FOLHETO, 0);
		PlayerPrefs.SetInt(ControleFolheto.PLAYER_PREF_COOLDOWN_FOLHETO, 0);
		PlayerPrefs.SetInt(ControleInseticida.PLAYER_PREF_COOLDOWN_INSETICIDA, 0);
		PlayerPrefs.SetInt(ControleJardim.PLAYER_PREF_JARDINS_LIMPOS, 0);
		PlayerPrefs.SetInt(Mapa.MAPA_SEED, 0);		
		PlayerPrefs.Save();
	}

	public void retornaMenu () {
		Application.LoadLevel("Menu");
	}

	public void adicionaPlayerPref (string key, Vector2 posicaoMapa) {
		// Duplicates are kept, so adding the same position twice stores it twice; this method does
		// not call PlayerPrefs.Save itself.
		Vector2[] valoresAntigos = PlayerPrefsX.GetVector2Array(key); //pega valores antigos
		List<Vector2> novaLista = new List<Vector2>(); //nova lista
		novaLista.InsertRange(0, valoresAntigos); //transforma em lista
		
		novaLista.Add(new Vector2(posicaoMapa.x, posicaoMapa.y)); //atualiza
		PlayerPrefsX.SetVector2Array(key, novaLista.ToArray()); //coloca de volta no plyer
	}
	
	public void removePlayerPref (string key, Vector2 posicaoMapa) {
		Vector2[] valoresAntigos = PlayerPrefsX.GetVector2Array(key); //pega valores antigos
		List<Vector2> novaLista = new List<Vector2>(); //nova lista
		novaLista.InsertRange(0, valoresAntigos); //transforma em lista
		
		// List.Remove drops only the first equal entry, and if the position is absent the array is
		// written back unchanged.
		novaLista.Remove(new Vector2(posicaoMapa.x, posicaoMapa.y)); //atualiza
		PlayerPrefsX.SetVector2Array(key, novaLista.ToArray()); //coloca de volta no plyer
	}
	
	//Som
	public void tocarSomBotao(){
		// PlayOneShot lets sounds from repeated clicks overlap, and it needs an AudioSource on
		// this same GameObject.
		gameObject.GetComponent<AudioSource>().PlayOneShot(somBotao);
	}
}
