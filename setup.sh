#!/usr/bin/env bash
# Installs what MailUI needs on Debian (run as root, safe to run again): Mono with Windows Forms, xvfb,
# and postfix on 127.0.0.1:25 with STARTTLS, which stands in for the mail server mailer.example that clsemail names.
set -e
missing=""
for p in mono-devel libmono-system-windows-forms4.0-cil xvfb xauth postfix; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update
    echo "postfix postfix/main_mailer_type select Local only" | debconf-set-selections
    echo "postfix postfix/mailname string mailer.example" | debconf-set-selections
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
if ! postconf -h mydestination | grep -qw mailer.example; then
    postconf -e "mydestination = $(postconf -h mydestination), mailer.example"
    postfix status >/dev/null 2>&1 && postfix reload
fi
# A certificate for mailer.example that this machine trusts, so that clients can send over STARTTLS.
if [ ! -f /etc/postfix/mailer.example.pem ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=mailer.example -addext subjectAltName=DNS:mailer.example \
        -keyout /etc/postfix/mailer.example.key -out /etc/postfix/mailer.example.pem
    cp /etc/postfix/mailer.example.pem /usr/local/share/ca-certificates/mailer.example.crt
    update-ca-certificates
fi
if [ "$(postconf -h smtpd_tls_cert_file)" != /etc/postfix/mailer.example.pem ]; then
    postconf -e smtpd_tls_cert_file=/etc/postfix/mailer.example.pem smtpd_tls_key_file=/etc/postfix/mailer.example.key \
        smtpd_tls_security_level=may smtpd_tls_received_header=yes
    postfix status >/dev/null 2>&1 && postfix reload
fi
grep -q "mailer.example" /etc/hosts || echo "127.0.0.1 mailer.example" >> /etc/hosts
postfix status >/dev/null 2>&1 || postfix start
