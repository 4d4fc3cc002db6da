// Namespaces of the framework that the game's files import but take no type from in this code:
// declared so that those imports (and BlackjackApp's alias swipe = pririto.gui.swipe) resolve.
namespace pririto.core { }
namespace pririto.common { }
namespace pririto.patterns { }
namespace pririto.playerevents { }
namespace pririto.services { }
namespace pririto.scrapbooks { }
namespace pririto.gui { }
namespace pririto.gui.swipe { }
