using UnityEngine;

/// <summary>The level list's pager: the page count and the page shown, from 0.</summary>
public class SelectType1 : MonoBehaviour
{
    public int maxPage;
    public int nowPage;
}
