using UnityEngine;

/// <summary>
/// Garden lot with two object sets, one for the inhabited house and one for the vacant lot.
/// </summary>
public class JardimTerreno : Terreno {
    public float ZOOM_MODO_JARDIM = 1.1f;
    public float CORRECAO_Y_MODO_JARDIM;
    public Terreno terrenoPrincipal;
    public GameObject objetos;
    public GameObject objetosBaldio;

    public void focalizarJardim () {
        ControleJardim.Instance().entrarModoJardim(this);
    }

    public override void AoClicar () {
        //nao faz nada
    }

    public void sairMenu () {
    }

    public void tornarBaldio () {
        terrenoBaldio.SetActive(true); //mostra terreno baldio
        casa.SetActive(false); //esconde a casa
        objetos.SetActive(false);
        objetosBaldio.SetActive(true);
    }

    public void tornarHabitado() {
        terrenoBaldio.SetActive(false);
        casa.SetActive(true);
        objetos.SetActive(true);
        objetosBaldio.SetActive(false);
    }


    //verifica se os objetos de todo o terreno estao corretos
    public bool objetosEstaoCorretos() {
        bool correto = true;
        ObjetoJardim[] objs;
        // Only the set matching the current state is checked; inactive children are skipped.
        if (terrenoPrincipal.baldio) {
            objs = objetosBaldio.GetComponentsInChildren<ObjetoJardim>();
        } else {
            objs = objetos.GetComponentsInChildren<ObjetoJardim>();
        }
        foreach(ObjetoJardim obj in objs) {
            // Decorative objects never make the lot fail.
            if(obj.decorativo || obj.correto) {
                continue;
            }else{
                correto = false;
            }
        }
        return correto;
    }

    //usado para arrumar todos os objetos de um terreno (no final do modo jardim)
    public void arrumarTodosObjetos() {
        // Includes inactive children so both sets are fixed regardless of which is shown.
        ObjetoJardim[] objs = objetos.GetComponentsInChildren<ObjetoJardim>(true);
        foreach(ObjetoJardim obj in objs) {
            obj.arrumar(false);
        }

        objs = objetosBaldio.GetComponentsInChildren<ObjetoJardim>(true);
        foreach(ObjetoJardim obj in objs) {
            obj.arrumar(false);
        }
    }

    public void baguncarObjetos() {
        ObjetoJardim[] objs;
        if (terrenoPrincipal.baldio) {
            objs = objetosBaldio.GetComponentsInChildren<ObjetoJardim>();
        } else {
            objs = objetos.GetComponentsInChildren<ObjetoJardim>();
        }

        // With no objects, or only decorative ones, there is nothing to mess up, and the random
        // pick below would fail or never end.
        if(objs == null || objs.GetLength(0) == 0 || System.Array.TrueForAll(objs, obj => obj.decorativo)) {
            return;
        }

        int baguncados = 0; //quantos grupos (objetos) ja foram baguncados
        ObjetoJardim objRandom;
        
        //sorteia o primeiro (q nao pode ser decorativo)
        do {
            objRandom = objs[Random.Range(0, objs.GetLength(0))];
        } while (objRandom.decorativo); //continua procurando enquanto for decorativo
        objRandom.baguncar();
        baguncados++;
        
        //agora da todos os outros pontos
        foreach(ObjetoJardim obj in objs)
        {
			// Non-desarrumavel objects are always messed up; the others with 50% chance.
			if(!obj.desarrumavel){
                obj.baguncar();
			}else{
				int numRandom = Random.Range(0, 2);
                if (numRandom == 0){
                    obj.baguncar();
                    baguncados++;
                }
			}
		}
	}
}
