// A stand-in for Discord's Game SDK, which Unity projects ship as source and no registry serves:
// ustawienia.cs imports the namespace and calls nothing in it, so the namespace alone stands here.
namespace Discord
{
}
