/*
 * Holds only a public _name, the string by which this object is identified.
 */
using UnityEngine;

public class Ingridient : MonoBehaviour
{
	public string _name;
}
