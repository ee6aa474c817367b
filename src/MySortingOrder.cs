/*
 * Holds an integer order and a layer name as plain data, with no behavior of its own.
 */
using UnityEngine;

public class MySortingOrder : MonoBehaviour
{
    public int Order;
    public string OrderLayerName;
}
