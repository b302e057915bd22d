/*
 * Stores each of three mission values twice: in a main IntCrypto or FloatCrypto and in a verify
 * copy. Setters write the value to both, giving the verify copy an extra argument built from
 * DateTime.Now.Ticks plus a number from CustomRandom.Range(0, 1000). Getters compare the two
 * decoded values. If they differ, the getter resets the property to zero through its own setter,
 * so a mismatch reads back as 0.
 */
using System;

public class SpecialMission
{
    public int id;
    public int missionNo;

    private IntCrypto _conditionValVerify = new IntCrypto(0);
    private IntCrypto _conditionVal = new IntCrypto(0);
    private IntCrypto _returnValVerify = new IntCrypto(0);
    private IntCrypto _returnVal = new IntCrypto(0);
    private FloatCrypto _maintainTimeVerify = new FloatCrypto(0);
    private FloatCrypto _maintainTime = new FloatCrypto(0);

    public int conditionVal
    {
        get
        {
            // Example: if main reads 5 and verify reads 7, the setter stores 0 in both copies and
            // the getter returns 0.
            if (_conditionVal.Get() != _conditionValVerify.Get())
                this.conditionVal = 0;

            return _conditionVal.Get();
        }
        set
        {
            _conditionVal.Set(value);

            long lVal = DateTime.Now.Ticks;
            int rVal = CustomRandom.Range(0, 1000);

            lVal += rVal;

            _conditionValVerify.Set(value, lVal);
        }
    }

    public int returnVal
    {
        get
        {
            if (_returnVal.Get() != _returnValVerify.Get())
                this.returnVal = 0;

            return _returnVal.Get();
        }
        set
        {
            _returnVal.Set(value);

            long lVal = DateTime.Now.Ticks;
            int rVal = CustomRandom.Range(0, 1000);

            lVal += rVal;

            _returnValVerify.Set(value, lVal);
        }
    }

    public float maintainTime
    {
        get
        {
            if (_maintainTime.Get() != _maintainTimeVerify.Get())
                this.maintainTime = 0;

            return _maintainTime.Get();
        }
        set
        {
            _maintainTime.Set(value);

            long lVal = DateTime.Now.Ticks;
            int rVal = CustomRandom.Range(0, 1000);

            lVal += rVal;

            _maintainTimeVerify.Set(value, lVal);
        }
    }
}
