/*
 * Work item that sends application data: the send request and its length.
 */
namespace galnovex
{
    interface xtaeb : yuvyt
    {
        hriac mewcf {get;}

        int fbpoy {get;}
    }
}
