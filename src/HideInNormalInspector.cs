/*
 * An empty marker attribute that carries no data of its own.
 */
using UnityEngine;

public class HideInNormalInspector : PropertyAttribute
{
}
