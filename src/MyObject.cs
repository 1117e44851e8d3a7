using UnityEngine;

public class MyObject 
{

    public int Test = 0;

    //Properties can be used in the same way as the member fields Test and Name  
    public string Name { get; private set; }

    /// <summary>
    /// Leaves Name null, since only the other constructor sets it.
    /// </summary>
    public MyObject() { }

    //Constructor Making Name a readonly property , but settable upon construction
    public MyObject(int i, string s)
    {
        this.Test = i;
        Name = s;
    }
	
	
}
