/*
 * Builds a product record from six text fields, turning id, price, value1 and value2 into integers
 * and keeping name and value3 as text.
 */
using UnityEngine;

public class Product
{
	public ProductType id;
	public string name;
	public int price;
	public int value1;
	public int value2;
	public string value3;

	public Product(string _id, string _name, string _price, string _value1, string _value2, string _value3)
	{
		// An empty field becomes 0, and a non-numeric field makes Convert.ToInt32 throw a
		// FormatException.
		id = (ProductType)System.Convert.ToInt32(_id == string.Empty? "0" : _id);
		name = _name;
        price = System.Convert.ToInt32(_price == string.Empty ? "0" : _price);
        value1 = System.Convert.ToInt32(_value1 == string.Empty ? "0" : _value1);
        value2 = System.Convert.ToInt32(_value2 == string.Empty ? "0" : _value2);
		value3 = _value3;
	}
}
