/*
 * Loads the game's sound effects and runs background music through an XACT engine, sound bank and
 * wave bank. Music loudness is set through the "Music" category. Run must be called each frame. It
 * finishes any pending volume restore, picks menu or game mode from the game's flags, applies
 * MusicLevel, and swaps or advances tracks when the mode changes or the current cue ends.
 * dumpvolume and restorvolume pair up: the first saves and mutes the music level, and the second
 * brings it back after a short delay measured by Run.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Robot
{
     public  class audioengin
     {
          /// <summary>
          /// Milliseconds Run waits after restorvolume before restoring the saved music level.
          /// </summary>
          const float restoredelay = 100;
          public AudioEngine engine;
          public SoundBank soundBank;
          public WaveBank waveBank;
          public Cue[] Tracks;
          /// <summary>
          /// Index 0 holds the menu track and index 1 the last game track; the game index drives
          /// rotation through the game playlist.
          /// </summary>
          byte[] lasttracks;
          string[] tracklist;
          public SoundEffect MenuClickSound;
          public SoundEffect MenuClickSound2;
          public SoundEffect MenuSelect;
          public SoundEffect DrillSound;
          public SoundEffect TrackSoundEffect;
          public SoundEffect ThrustSound;
          public SoundEffect Bang;
          public SoundEffect Bang2;
          public SoundEffect Turret;
          public SoundEffect Exsposion;

          public AudioCategory AudioLevel;

          Game1 parent;

          /// <summary>
          /// Acts only when music is audible, so a second call cannot overwrite the saved level
          /// with 0.
          /// </summary>
          public void dumpvolume()
          {
               if (MusicLevel > 0)
               {
                    DumpLevel = MusicLevel;
                    MusicLevel = 0;
               }
          }
          /// <summary>
          /// Only records the request; Run applies DumpLevel once restoredelay has passed. If
          /// dumpvolume was never called, DumpLevel is still 0 and the music stays silent.
          /// </summary>
          public void restorvolume(ref GameTime gametime) 
          {
               restortime = gametime.TotalGameTime;
               restordump = true;
          }

          /// <summary>
          /// Volume steps from 0 to 10; Run divides by 10 for the category volume, so 7 gives 0.7.
          /// </summary>
          public int MusicLevel = 0;
          /// <summary>
          /// Effects are played at EffectLevel / 10, so the default 10 gives full volume.
          /// </summary>
          public int EffectLevel = 10;
          public int DumpLevel = 0;
          string Mode = "Menu";
          string LastMode = "";
          Random NextTrack = new Random();
          public byte currenttrack = 1;

          bool MediaPlayerTurnOff = false;
          bool ShuffleMode = false;

          int numberoftracks = 6;

          bool restordump = false;
          TimeSpan restortime = TimeSpan.Zero;

          public audioengin(ContentManager Content, Game1 theparent)
          {
               parent = theparent;

               MenuClickSound = Content.Load<SoundEffect>("audio\\effects\\cannon");
               MenuClickSound2 = Content.Load<SoundEffect>("audio\\effects\\menuclick1");
               MenuSelect = Content.Load<SoundEffect>("audio\\effects\\menu popup2");
               DrillSound = Content.Load<SoundEffect>("audio\\effects\\Laser_beam_Crystal_SE");
               TrackSoundEffect = Content.Load<SoundEffect>("audio\\effects\\TrackSoundEffect");
               ThrustSound = Content.Load<SoundEffect>("audio\\effects\\thrust");
               Bang = Content.Load<SoundEffect>("audio\\effects\\bang2");
               Bang2 = Content.Load<SoundEffect>("audio\\effects\\boxbang");
               Turret = Content.Load<SoundEffect>("audio\\effects\\cannon");
               Exsposion = Content.Load<SoundEffect>("audio\\effects\\exspode");

               Tracks = new Cue[numberoftracks];
               tracklist = new string[numberoftracks];
               lasttracks = new byte[4];
               
               engine = new AudioEngine("Content\\audio\\Engin.xgs");
               soundBank = new SoundBank(engine, "Content\\audio\\Sound Bank.xsb");
               waveBank = new WaveBank(engine, "Content\\audio\\Wave Bank.xwb");

               tracklist[0] = "track01";
               tracklist[1] = "track03";
               tracklist[2] = "track02";
               tracklist[3] = "track04";
               tracklist[4] = "track05";
               tracklist[5] = "track06";

               // Cue slots follow tracklist order, so slot 1 plays "track03" and slot 2 plays
               // "track02".
               for (int i = 0; i < numberoftracks; i++)
                    Tracks[i] = soundBank.GetCue(tracklist[i]);

               for (int i = 0; i < 4; i++)
                    lasttracks[i] = 0;

               if (MusicLevel > 0)
                    Tracks[currenttrack].Play();

               // Run sets this category's volume from MusicLevel on every call.
               AudioLevel = engine.GetCategory("Music");

          }

          /// <summary>
          /// Run recomputes Mode from the game's flags on every call, so a value set here lasts
          /// only until the next Run.
          /// </summary>
          public void setmode(string inmode)
          {
               if (MusicLevel > 0)
                    Mode = inmode;
          }

          /// <summary>
          /// Run sees the stopped cue on its next call and moves on exactly as if the track had
          /// ended.
          /// </summary>
          public void SkipTrack()
          {
               Tracks[currenttrack].Stop(AudioStopOptions.Immediate);
          }

          /// <summary>
          /// LastMode starts empty, so the first call always takes the mode-change branch and
          /// starts a track.
          /// </summary>
          public void Run(ref GameTime gametime)
          {
               if (restordump)
                    if (restortime.TotalMilliseconds + restoredelay < gametime.TotalGameTime.TotalMilliseconds)
                    {
                         MusicLevel = DumpLevel;
                         restordump = false;
                    }
               
               
               // The editor counts as game mode, so it gets the game playlist.
               if (parent.Gamemode | parent.Leveleditormode)
                    Mode = "Game";
               else Mode = "Menu";

               if (MusicLevel > 0)
                   AudioLevel.SetVolume(((float)MusicLevel) / 10);
               else AudioLevel.SetVolume(0);


               // A mode change cuts the current track immediately instead of waiting for it to
               // end.
               if (Mode != LastMode)
               {
                    if (!Tracks[currenttrack].IsStopped)
                         Tracks[currenttrack].Stop(AudioStopOptions.Immediate);

                    // A stopped Cue cannot be played again, so the slot being left gets a fresh
                    // cue from the sound bank. Every slot therefore holds an unplayed cue when it
                    // is next chosen.
                    Tracks[currenttrack] = soundBank.GetCue(tracklist[currenttrack]);
                    if (Mode == "Menu")
                    {
                         currenttrack = 0;
                         lasttracks[0] = currenttrack;
                    }

                    if (Mode == "Game")
                    {
                         // Game tracks rotate from the last one used, wrapping at numberoftracks.
                         // lasttracks[1] starts at 0, so the first game track is slot 1, and after
                         // slot 5 comes slot 0.
                         currenttrack = (byte)(lasttracks[1] + 1);
                         if (currenttrack >= numberoftracks)
                              currenttrack = 0;
                         lasttracks[1] = currenttrack;
                    }

                    Tracks[currenttrack].Play();
               }
               else
               {
                    // When a track ends without a mode change, the menu replays slot 0 and the
                    // game advances to its next slot.
                    if (Tracks[currenttrack].IsStopped)
                    {
                         Tracks[currenttrack] = soundBank.GetCue(tracklist[currenttrack]);
                         if (Mode == "Menu")
                         {
                              currenttrack = 0;
                              lasttracks[0] = currenttrack;
                         }

                         if (Mode == "Game")
                         {
                              currenttrack = (byte)(lasttracks[1] + 1);
                              if (currenttrack >= numberoftracks)
                                   currenttrack = 0;
                              lasttracks[1] = currenttrack;
                         }

                         Tracks[currenttrack].Play();
                    }
               }
               // Recorded last so the mode-change branch runs only once per change.
               LastMode = Mode;
          }

     }
}
