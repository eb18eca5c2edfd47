using System.Linq;
using UnityEngine;
using Xunit;

public class TestesCidade
{
    [Fact]
    public void PosicaoMatrizDosCruzamentosInverteAPosicaoDaTela()
    {
        for (int x = 0; x <= 8; x++)
            for (int y = 0; y <= 8; y++)
            {
                Vector3 volta = Mapa.obterPosicaoMatrizCruzamentos(Mapa.obterPosicaoTela(new Vector3(x, y)));
                Assert.Equal(x, volta.x, 3);
                Assert.Equal(y, volta.y, 3);
            }
    }

    [Fact]
    public void NovoJogoConstroiACidadeDe4Por4()
    {
        Jogo jogo = new Jogo();
        string saida = jogo.Fazer("click NovoJogo", "wait 1");
        Assert.Contains("== cena Level1 ==", saida);
        Assert.Contains("HUD/DinheiroTexto: 1000", saida);
        Mapa mapa = Mapa.Instance();
        Assert.Equal(8, mapa.mapaCasas.GetLength(0));
        Assert.All(mapa.mapaCasas.Cast<GameObject>(), casa => Assert.NotNull(casa));
        Assert.Single(mapa.mapaCasas.Cast<GameObject>(), casa => casa.GetComponent<Hospital>() != null);
        Assert.Empty(Engine.exceptions);
    }
}
