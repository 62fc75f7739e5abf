/*
 * Marks a pooled row with the list index it shows, where -1 means free.
 */
using UnityEngine;

public class LoopListItem : MonoBehaviour
{
	public int index = -1;
}
