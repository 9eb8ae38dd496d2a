// EduUtils.gbs: imported by IntroForTesting; none of its types are used by the game's scripts.
namespace EduUtils.gbs {
}
