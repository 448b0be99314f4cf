/*
 * An empty MonoBehaviour; it adds no fields or behavior.
 */
using UnityEngine;


public class J_EasyButtonTemplate : MonoBehaviour
{
}
