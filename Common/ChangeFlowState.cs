/*
 * The record of the design tab on screen: a design tab hands its module record in each time it is
 * shown, so the area that opened it can tell which pattern the user works on.
 */
namespace Common
{
    public static class ChangeFlowState
    {
        public static object CurrentRecord { get; private set; }

        public static void ChangeShiftFlowByRecord(object record)
        {
            CurrentRecord = record;
        }
    }
}
