/*
 * A choice between two options; Primary is member 0 and so the default.
 */
namespace galnovex
{
    enum Preference
    {
        Primary,
        Secondary,
    }
}
