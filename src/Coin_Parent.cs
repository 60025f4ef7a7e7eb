/*
 * Each time it is enabled, lays out every listed coin by its list position, 3 units apart along z.
 */
using UnityEngine;
using System.Collections.Generic;

public class Coin_Parent : MonoBehaviour
{
    public List<Coin_Controller> m_Coins = new List<Coin_Controller>();

    void OnEnable ()
    {
        for(int i = 0; i < m_Coins.Count; i++)
        {
            m_Coins[i].SetPosition(i);
        }
    }
}
