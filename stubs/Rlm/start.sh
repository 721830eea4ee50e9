#!/bin/sh
# Stand-in for the RLMs (remote LAN modules) of the controllers, a device: Debian's OpenSSH server
# (package openssh-server) listening on port 22 of each RLM address given (loopback), with one login
# (RLM_USER / RLM_PASSWORD) whose every command goes to rlm-command.sh, which keeps each RLM's power
# state (on/off) in RLM_STATE_DIR. Run as root. Stop it with: kill $(cat $RLM_STATE_DIR/sshd.pid)
# Usage: start.sh [address ...]   (default: 127.0.1.12 127.0.1.13, the RLMs of stubs/FilerSim's sample)
set -e
here=$(cd "$(dirname "$0")" && pwd)
user=${RLM_USER:-rlmadmin}
password=${RLM_PASSWORD:-rlmpass}
dir=${RLM_STATE_DIR:-/tmp/rlm-standin}
[ $# -gt 0 ] || set -- 127.0.1.12 127.0.1.13
mkdir -p "$dir" /run/sshd
id "$user" >/dev/null 2>&1 || useradd -M -d "$dir" -s /bin/sh "$user"
echo "$user:$password" | chpasswd
chown "$user" "$dir"
install -m 755 "$here/rlm-command.sh" "$dir/rlm-command.sh"
[ -f "$dir/host_key" ] || ssh-keygen -q -t ed25519 -N '' -f "$dir/host_key"
{
  for a in "$@"; do echo "ListenAddress $a:22"; done
  echo "HostKey $dir/host_key"
  echo "PidFile $dir/sshd.pid"
  echo "PasswordAuthentication yes"
  echo "KbdInteractiveAuthentication no"
  echo "PubkeyAuthentication no"
  echo "UsePAM no"
  echo "AllowUsers $user"
  echo "ForceCommand $dir/rlm-command.sh $dir"
} > "$dir/sshd_config"
/usr/sbin/sshd -f "$dir/sshd_config"
for i in 1 2 3 4 5 6 7 8 9 10; do [ -s "$dir/sshd.pid" ] && break; sleep 0.2; done
echo "RLM stand-in (sshd pid $(cat "$dir/sshd.pid")) on $* as $user"
