/// <summary>
/// The data a popup is opened with. A class, so Values.nullData is one shared instance and
/// default(DataStruct) is null. strTitle and strMessage fill stringData_1 and stringData_2.
/// </summary>
public class DataStruct
{
    public int intData_1;
    public int intData_2;
    public string stringData_1;
    public string stringData_2;

    public DataStruct(int _intData_1 = 0, int _intData_2 = 0, string strTitle = "", string strMessage = "")
    {
        intData_1 = _intData_1;
        intData_2 = _intData_2;
        stringData_1 = strTitle;
        stringData_2 = strMessage;
    }
}
