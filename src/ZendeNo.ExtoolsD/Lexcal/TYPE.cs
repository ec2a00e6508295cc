/*
 * Categories DEFAULT, NAME, EQUALS, parentheses, MINUS and SEMICOLON; internal to the assembly.
 */
namespace ZendeNo.ExtoolsD.Lexcal
{
    enum TYPE
    {
        DEFAULT,
        NAME,
        EQUALS,
        OPEN_PARENTHESIS,
        CLOSE_OPEN_PARENTHESIS,
        MINUS,
        SEMICOLON
    }
}
