/*
 * Service lifecycle contract: service info plus Initialize, Start, Stop and Pause, each given an
 * ScContext.
 */
namespace GaldaLor.SystemCenter
{
    public interface IScServiceProvider
    {
        ScServiceInfo ServiceInfo { get; set; }

        void Initialize(ScContext NamelessParameter);

        void Start(ScContext NamelessParameter);

        void Stop(ScContext NamelessParameter);

        void Pause(ScContext NamelessParameter);
    }
}
