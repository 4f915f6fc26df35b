using UnityEngine;

// Versao do jogo: PC (teclado/controle) ou mobile (botoes na tela). Marcado na cena, no objeto "VersionManager".
public class VersionManager : MonoBehaviour
{
    public bool PC;
}
