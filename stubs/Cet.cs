// Stand-in for the frame's CET interfaces (SchneiderElectric.Cet.FrameDtm) and their handler
// (SE.Cet.InterfacesHandler): switches the control's areas on and off, answers its dirty state and
// keeps the subscribers.
using System.Collections.Generic;

namespace SchneiderElectric.Cet.FrameDtm
{
    public interface ICetEventable
    {
    }

    public interface ICetDtmActiveX
    {
        int Event(string sourceId, string eventId, string value);

        int GetProperty(string propId, out string value);

        int Subscribe(string targetId, string propId, ICetEventable target);

        int Unsubscribe(string targetId, string propId);
    }
}

namespace SE.Cet.InterfacesHandler
{
    using SchneiderElectric.Cet.FrameDtm;

    public interface IUiServiceForCetInterfaces
    {
        void SetActionAreaVisibleState(bool isVisible);

        void SetIdentificationVisibleState(bool isVisible);

        void SetStatusBarVisibleState(bool isVisible);

        bool IsDirty();
    }

    public class CetDtmActiveXHandler
    {
        public const string EventActionAreaVisible = "ActionAreaVisible";
        public const string EventIdentificationVisible = "IdentificationVisible";
        public const string EventStatusBarVisible = "StatusBarVisible";

        private readonly IUiServiceForCetInterfaces _uiService;
        private readonly Dictionary<string, ICetEventable> _subscribers = new Dictionary<string, ICetEventable>();

        public CetDtmActiveXHandler(IUiServiceForCetInterfaces uiService)
        {
            _uiService = uiService;
        }

        /// <summary>
        /// Returns 0 when the event was handled and 1 for an event id it does not know.
        /// </summary>
        public int Event(string sourceId, string eventId, string value)
        {
            switch (eventId)
            {
                case EventActionAreaVisible:
                    _uiService.SetActionAreaVisibleState(bool.Parse(value));
                    return 0;
                case EventIdentificationVisible:
                    _uiService.SetIdentificationVisibleState(bool.Parse(value));
                    return 0;
                case EventStatusBarVisible:
                    _uiService.SetStatusBarVisibleState(bool.Parse(value));
                    return 0;
            }

            return 1;
        }

        public int GetProperty(string propId, out string value)
        {
            value = _uiService.IsDirty().ToString();
            return 0;
        }

        public int Subscribe(string targetId, string propId, ICetEventable target)
        {
            _subscribers[targetId + "/" + propId] = target;
            return 0;
        }

        /// <summary>
        /// Returns 1 when no such subscriber was kept.
        /// </summary>
        public int Unsubscribe(string targetId, string propId)
        {
            return _subscribers.Remove(targetId + "/" + propId) ? 0 : 1;
        }
    }
}
