/*
 * One level played: id 1 to 15, and three grades of 0 or 1, one star each.
 */
public class Level
{
    public int id;
    public int grade1, grade2, grade3;
}
