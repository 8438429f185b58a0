#!/bin/sh
# Setup for the stand-in servers (stubs/server.py), run as root; a second run changes nothing:
# makes a certificate authority and a certificate for the servers' host names, has Mono trust it
# (ca-certificates-mono syncs Mono's store on update-ca-certificates), and points the names at
# 127.0.0.1 in /etc/hosts.
set -e
dir=/var/lib/stub-servers
names="comment.bilibili.com transfer.example"
if [ ! -f $dir/server.crt ]; then
    mkdir -p $dir
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=Stub servers CA" \
        -keyout $dir/ca.key -out $dir/ca.crt 2>/dev/null
    openssl req -newkey rsa:2048 -nodes -subj "/CN=comment.bilibili.com" \
        -keyout $dir/server.key -out $dir/server.csr 2>/dev/null
    echo "subjectAltName=DNS:comment.bilibili.com,DNS:transfer.example" > $dir/san.ext
    openssl x509 -req -in $dir/server.csr -CA $dir/ca.crt -CAkey $dir/ca.key -CAcreateserial \
        -days 3650 -extfile $dir/san.ext -out $dir/server.crt 2>/dev/null
fi
if ! cmp -s $dir/ca.crt /usr/local/share/ca-certificates/stub-servers-ca.crt; then
    cp $dir/ca.crt /usr/local/share/ca-certificates/stub-servers-ca.crt
    update-ca-certificates >/dev/null
fi
grep -q " $names\$" /etc/hosts || echo "127.0.0.1 $names" >> /etc/hosts
