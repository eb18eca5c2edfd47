using UnityEngine;
using System.Collections.Generic;

//Lista de Questoes do Banco
[System.Serializable]
public class ListQuestao: ScriptableObject
{
	public List <Questao> questoes;
}

//Classe Questao que representa uma questao do banco
[System.Serializable]
public class Questao: ScriptableObject
{
	public string pergunta = "Questão?";
	/// <summary>
	/// Which answer is right comes only from each correta flag. Nothing here limits how many are
	/// true.
	/// </summary>
	public List <Resposta> respostas;
}

//Classe Resposta que representa uma resposta de uma Questao
[System.Serializable]
public class Resposta: ScriptableObject
{
	public string resposta = "Resposta.";
	public bool correta;
}
