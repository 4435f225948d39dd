/*
 * Holds one coin's color and monetary value, which the spawner sets after instantiation. The coin
 * removes itself ten seconds after it is created.
 */
using UnityEngine;
using DG.Tweening;
public class CoinScript : MonoBehaviour
{
    public float value = 0.05f;
    private Animator animator;
    public CoinColor coinColor;
    void Awake()
    {
        animator = GetComponent<Animator>();
        Destroy(gameObject, 10f);
    }

    public void SetCoin(CoinColor color, float value)
    {
        this.coinColor = color;
        this.value = value;
    }
    
    void Update()
    {
        
    }

    public float GetValue()
    {
        return value;
    }

    private void OnDestroy()
    {
    }
}
