/*
 * The player's progress with one vehicle: isOpen is 0 or 1, grade 0 to 3. id is its InfoTank's id.
 */
public class Tank
{
    public int id;
    public int isOpen;
    public int grade;
    public InfoTank infoTank;
}
