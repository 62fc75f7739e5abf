/*
 * Holds the pooled rows that LoopListEx searches by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoopListItems : List<LoopListItem>
{

}
