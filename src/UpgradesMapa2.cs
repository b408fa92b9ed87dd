/*
 * Destroys this pickup at start if the CharacterStats value for any enabled type shows it was
 * already obtained.
 */
using UnityEngine;
[System.Serializable]
public class UpgradesMapa2 : MonoBehaviour
{
    public bool botasFerro;
    public bool defesaUp;
    public bool chave;
    public bool recargaUp;
    public bool tiroNovo;
    public virtual void  Start (){
        if(botasFerro && CharacterStats.botasFerro == 1)
            Destroy(gameObject);
        if(defesaUp && CharacterStats.defesa == 1)
            Destroy(gameObject);
        if(chave && CharacterStats.encontrouChave == 1)
            Destroy(gameObject);
        // Recharge counts as obtained only when coolDown is exactly 13, not by a 0/1 flag.
        if(recargaUp && CharacterStats.coolDown == 13)
            Destroy(gameObject);
        if(tiroNovo && CharacterStats.tiro == 1)
            Destroy(gameObject);
        
    }
}
