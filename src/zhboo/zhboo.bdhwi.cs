/*
 * Twenty stages numbered 1 through 20 with no zero member, so a default-initialized FinishedStage
 * holds 0, which matches no named stage.
 */
namespace zhboo
{
    internal enum FinishedStage
    {
        Stage1 = 1,
        Stage2 = 2,
        Stage3 = 3,
        Stage4 = 4,
        Stage5 = 5,
        Stage6 = 6,
        Stage7 = 7,
        Stage8 = 8,
        Stage9 = 9,
        Stage10 = 10,
        Stage11 = 11,
        Stage12 = 12,
        Stage13 = 13,
        Stage14 = 14,
        Stage15 = 15,
        Stage16 = 16,
        Stage17 = 17,
        Stage18 = 18,
        Stage19 = 19,
        Stage20 = 20
    }
}
