/*
 * Declares an empty type with no fields or methods.
 */
using UnityEngine;
using LitJson;

public class OnSaleData
{

}
