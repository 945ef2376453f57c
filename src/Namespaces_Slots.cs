// Project namespaces that the slot files name in usings and that hold nothing they use.
namespace NewSeasonSlot.comm { }
namespace TutorialScenes { }
namespace kr.co.brisavik.slotgame.base_ { }
namespace firstPriority { }
