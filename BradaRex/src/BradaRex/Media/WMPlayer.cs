/*
 * Implements the Player backend on the WPF MediaPlayer, turning each exception from a media call
 * into a false or fallback return. Opening is made synchronous: open sets _waitOpen and pumps the
 * Windows Forms message loop until the MediaOpened or MediaFailed handler clears it, then judges
 * success by whether Source is set. MediaEnded rewinds and reports completion to the base class,
 * and MediaFailed forwards the exception message as an error with ID -1.
 */
using System;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows;


namespace BradaRex.Media
{
    public class WMPlayer : Player
    {
        protected MediaPlayer _wmp;


        public WMPlayer()
        {
            init();
        }

        /// <summary>
        /// This method is virtual and called from the constructor, so an override runs before the
        /// body of a derived constructor.
        /// </summary>
        protected virtual void init()
        {
            _wmp = new MediaPlayer();
            _wmp.MediaOpened += _wmp_MediaOpened;
            _wmp.MediaFailed += new EventHandler<ExceptionEventArgs>(_wmp_MediaFailed);
            _wmp.MediaEnded += _wmp_MediaEnded;
        }


        private void _wmp_MediaOpened(object sender, EventArgs e)
        {
            // Clearing the flag ends the wait loop in open.
            _waitOpen = false;
        }


        private void _wmp_MediaFailed(object sender, ExceptionEventArgs e)
        {
            // A failed open ends the wait and leaves no media, so open reports the failure.
            if (_waitOpen)
            {
                _waitOpen = false;
                _wmp.Close();
            }
            // Reported even when no open is pending, so failures during playback also reach Error.
            OnError(-1, e.ErrorException.Message);
        }


        private void _wmp_MediaEnded(object sender, EventArgs e)
        {
            // Rewinds to the start before reporting completion so the next Play starts from zero.
            _wmp.Stop();
            setPosition(0);

            OnPlaybackCompleted();
        }

        /// <summary>
        /// True only while open is waiting for MediaOpened or MediaFailed.
        /// </summary>
        protected bool _waitOpen;

        protected override bool open(string path)
        {
            try
            {
                _waitOpen = true;

                _wmp.Open(new Uri(path));

                // Pumps the message loop until MediaOpened or MediaFailed clears _waitOpen, so open
                // blocks the caller.
                for (int i = 0; _waitOpen && i < int.MaxValue; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                }

                // Reset here too in case the loop stopped on its counter rather than on an event.
                _waitOpen = false;
            }
            catch
            {
                _waitOpen = false;

                return false;
            }


            // When the MediaFailed handler has closed the player, Source is null and open reports
            // false.
            return _wmp.Source != null;
        }

        protected override bool close()
        {
            try
            {
                _wmp.Close();
            }
            catch
            {
                return false;
            }


            // Success is judged by Source being cleared, not only by the call not throwing.
            return _wmp.Source == null;
        }

        protected override bool play()
        {
            try
            {
                _wmp.Play();
            }
            catch
            {
                return false;
            }

            return true;
        }

        protected override bool stop()
        {
            try
            {
                _wmp.Stop();
            }
            catch
            {
                return false;
            }

            return true;
        }

        protected override bool pause()
        {
            // Media that cannot pause is refused before Pause is called, so the base class stays
            // Playing.
            if (!_wmp.CanPause)
            {
                return false;
            }

            try
            {
                _wmp.Pause();
            }
            catch
            {
                return false;
            }

            return true;
        }

        protected override bool setSpeed(float speed)
        {
            try
            {
                _wmp.SpeedRatio = speed;
            }
            catch
            {
                return false;
            }

            return true;
        }

        protected override int getLength()
        {
            int duration;

            try
            {
                // NaturalDuration has no TimeSpan until the media's duration is known, and reading
                // it then throws; the 0 returned makes the base class ask again later.
                duration = (int)_wmp.NaturalDuration.TimeSpan.TotalMilliseconds;
            }
            catch
            {
                duration = 0;
            }

            return duration;
        }

        protected override int getPosition()
        {
            int pos;

            try
            {
                pos = (int)_wmp.Position.TotalMilliseconds;
            }
            catch
            {
                // A position of -1 means the position could not be read.
                pos = -1;
            }

            return pos;
        }

        protected override bool setPosition(int pos)
        {
            try
            {
                // Positions arrive in milliseconds from the base class, e.g. 61500 becomes 1
                // minute 1.5 seconds.
                _wmp.Position = TimeSpan.FromMilliseconds(pos);
            }
            catch
            {
                return false;
            }

            return true;
        }

        protected override bool setVolume(float vol)
        {
            try
            {
                // Volume and balance arrive already clamped to 0..1 and -1..1 by the base class
                // setters.
                _wmp.Volume = vol;
            }
            catch
            {
                return false;
            }

            return true;
        }

        protected override bool setBalance(float balance)
        {
            try
            {
                _wmp.Balance = balance;
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
