/*
 * The fixed data of one vehicle: name is its localization key and icon name, level the tier shown in
 * Roman numerals, and parent the id of the vehicle it leads to, 0 for none.
 */
public class InfoTank
{
    public int id;
    public string name;
    public CAMPAIGN campaign;
    public TANK_TYPE type;
    public int level;
    public int parent;
}
