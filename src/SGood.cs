/*
 * Pairs an item id with the count to add.
 */
using UnityEngine;

public class SGood
{
    public int m_id;
    public int m_count;//添加的数量
}
