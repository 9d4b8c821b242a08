/*
 * The campaigns, vehicle lines and menu screens. CAMPAIGN and TANK_TYPE values start at 1, so value - 1
 * is a list index; SPG is the artillery line. STATE starts with START_SCREEN, so a fresh start stays
 * on the start screen.
 */
public enum CAMPAIGN
{
    GERMANY = 1, USA, USSR
}

public enum TANK_TYPE
{
    TANK = 1, AT_SPG, SPG
}

public enum STATE
{
    START_SCREEN, SELECT_CAMP, SELECT_TYPE, SELECT_LEVEL, BEFORE_BATTLE
}
