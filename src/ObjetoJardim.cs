using UnityEngine;

/// <summary>
/// Garden item that the player toggles between a correct and a wrong sprite.
/// </summary>
public class ObjetoJardim : MonoBehaviour {
	public bool decorativo;
	public bool correto;
	public bool desarrumavel;
	public Sprite spriteCorreto;
	public Sprite spriteErrado;
	public string textoEducativo;
    public ParticleSystem particulas;

    void Awake () {
        // Registered in Awake so it is in the list before any Start runs.
        Mapa.Instance().listaGeral.Add(gameObject); //coloca na lista geral
        if(particulas != null){
            particulas.gameObject.SetActive(false); //deixa sem particulas sempre que inicia
        }
    }

    //usado para testa os objetos
    public void ligaDesliga () {
        if(ControleJardim.Instance().isModoJardimAtivo){
            // Fixing always works; breaking it again only when desarrumavel, otherwise the click
            // is ignored.
            if(!correto){
                gameObject.GetComponent<SpriteRenderer> ().sprite = spriteCorreto;
                DisplayManager.Instance().DisplayMessage(textoEducativo);
                if(particulas != null){ //tinha particula e arrumou
                    particulas.gameObject.SetActive(true); //ativa as particulas
                    particulas.Play(); //toca as particulas
                }
            }else if (desarrumavel){
                gameObject.GetComponent<SpriteRenderer> ().sprite = spriteErrado;
            }else{
                return; //nao faz nada
            }
            correto = !correto; //inverte o valor do objeto
        }
    }

    //usado para arrumar no final da fase
    public void arrumar(bool mensagem = true){
        // Decorative objects keep their sprite and state, and count as correct everywhere.
        if(!decorativo){ //nao esta correto a nao ser q seja decorativo
            gameObject.GetComponent<SpriteRenderer> ().sprite = spriteCorreto;
            correto = true; //todo objeto eh correto
            if(mensagem) {
                DisplayManager.Instance().DisplayMessage(textoEducativo);
            }
        }
    }

    public void baguncar(){
        if(!decorativo){//nao esta correto a nao ser q seja decorativo
            gameObject.GetComponent<SpriteRenderer> ().sprite = spriteErrado;
            correto = false;
        }
    }

    public void AoClicar()
    {
        if(ControleJardim.Instance().podeArrumarObjetos)
        {
            ligaDesliga();
        }
    }
}
