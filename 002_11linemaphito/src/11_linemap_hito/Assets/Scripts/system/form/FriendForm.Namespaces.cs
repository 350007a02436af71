#pragma warning disable 1591

// FriendForm が using する名前空間
namespace game.mission
{
}
